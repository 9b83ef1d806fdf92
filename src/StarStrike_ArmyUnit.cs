using UnityEngine;

/// <summary>
/// A unit on the battle lane: a heroine, the Hero or an enemy. While the game is IN_GAME it walks
/// toward the other side (+x for JERRY, -x for TOM) until its behaviour has something to fight;
/// the Hero walks only when the player moves it (HUDManager), and has the life of its mask and
/// the damage of its staff.
/// Needs CenterOffset, a body collider, and a child trigger "RangeCollider2" pointing back here.
/// </summary>
public class StarStrike_ArmyUnit : MonoBehaviour, StarStrike_Targetable
{
    public const string ATTACK_UNIT_ACTION = "AttackUnit";
    public const string ATTACK_BASE_ACTION = "AttackBase";

    public Owner owner;
    public UnitType unitType;
    public string m_ID;
    public bool m_IsBoss;
    public int maxLife = 100;
    public int currentLife;
    public int m_Damage = 10;
    /// <summary>Seconds per normal attack.</summary>
    public float attackInterval = 1f;
    /// <summary>Lane units per second.</summary>
    public float speed = 2f;
    public float m_flyTime;

    public bool _HeroMoving;
    public bool m_bAttackToIdle;
    public bool m_CanSkill = true;
    public bool m_bPauseWalk;
    public bool m_Is_pause;
    public bool m_Is_invincible;
    public GameObject m_objCurrentForward;
    /// <summary>The heroine's own skill (AddDamageBehaviour and Unfreeze reach it), from skillId;
    /// she releases it while fighting, whenever it is ready.</summary>
    public Skill.SkillBase m_objSkill;
    public string skillId;

    internal StarStrike_ArmyBehaviourAdapter behaviour;

    private Animation anim;
    private float standUntil;

    void Start()
    {
        if (unitType == UnitType.HERO)
        {
            maxLife = UserUp.UserUpGrade.GetMaskBloodAttri();
            m_Damage = UserUp.UserUpGrade.GetStaffAttackAttri();
        }
        currentLife = maxLife;
        anim = GetComponentInChildren<Animation>();
        if (owner == Owner.JERRY)
        {
            CharacterList.getCharacterList().addJerrys(gameObject);
        }
        else
        {
            CharacterList.getCharacterList().addToms(gameObject);
        }
        // Ranged units fire the laser; the others punch.
        if (unitType == UnitType.RANGED)
        {
            behaviour = new StarStrike_RangedLaserBehaviour(this);
        }
        else
        {
            behaviour = new StarStrike_RangedPunchBehaviour(this);
        }
        if (!string.IsNullOrEmpty(skillId))
        {
            m_objSkill = new Skill.SkillBase(skillId, gameObject);
            m_objSkill.SkillLoad();
        }
    }

    void Update()
    {
        if (currentLife <= 0 || m_Is_pause
            || !StarStrike_GameStateManager.GetInstance().IsCurrentState(StarStrike_GameState.IN_GAME))
        {
            return;
        }
        bool fighting = behaviour.Update();
        if (fighting && m_objSkill != null && m_objSkill.IsReady())
        {
            m_objSkill.SkillRelease();
        }
        if (fighting || m_bPauseWalk || unitType == UnitType.HERO || Time.time < standUntil)
        {
            return;
        }
        float step = (owner == Owner.JERRY ? speed : -speed) * Time.deltaTime;
        transform.position = transform.position + new Vector3(step, 0f, 0f);
    }

    public Owner GetOwner()
    {
        return owner;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public bool IsAlive()
    {
        return currentLife > 0;
    }

    public int returnCurrentLife()
    {
        return currentLife;
    }

    /// <summary>
    /// Life stops at 0, and then the unit dies: it leaves the registry, UNIT_DESTROYED is posted,
    /// an enemy counts as killed, and the object is destroyed.
    /// </summary>
    public void ReceiveDamage(int damage)
    {
        if (m_Is_invincible || currentLife <= 0)
        {
            return;
        }
        currentLife = Mathf.Max(currentLife - damage, 0);
        if (currentLife > 0)
        {
            return;
        }
        CharacterList.getCharacterList().Del(this);
        StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey> e =
            new StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey>(StarStrike_EventType.UNIT_DESTROYED);
        e.Attach(StarStrike_AttachmentKey.ARMY_UNIT, this);
        StarStrike_EventManagerInstance.GetInstance().PostEvent(e);
        if (owner == Owner.TOM)
        {
            GameObject.Find("KillEnemiesManager").GetComponent<KillEnemiesManager>().KillEnemy();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Not capped here; the caller keeps it within maxLife.
    /// </summary>
    public void HealDamage(int heal)
    {
        currentLife += heal;
    }

    /// <summary>
    /// Plays a clip of the unit's Animation, if it has that clip. After m_bAttackToIdle is set,
    /// the next clip goes back to "Idle" when it ends.
    /// </summary>
    public void PlayAnimation(string clip, bool loop)
    {
        if (anim == null || anim[clip] == null)
        {
            return;
        }
        anim[clip].wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
        anim.Play(clip);
        if (m_bAttackToIdle && anim["Idle"] != null)
        {
            m_bAttackToIdle = false;
            anim.CrossFadeQueued("Idle");
        }
    }

    public void StopAnimation()
    {
        if (anim != null)
        {
            anim.Stop();
        }
    }

    /// <summary>
    /// A skill is being cast; with limitMove the unit does not walk for one attack interval.
    /// </summary>
    public void SpecialAttack(bool limitMove)
    {
        if (limitMove)
        {
            standUntil = Time.time + attackInterval;
        }
    }

    /// <summary>
    /// Idle: the Hero is no longer being moved by the player.
    /// </summary>
    public void Stand()
    {
        _HeroMoving = false;
        PlayAnimation("Idle", true);
    }
}
