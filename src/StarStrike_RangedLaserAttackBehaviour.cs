using UnityEngine;

/// <summary>
/// One swing of the unit's "Attack1" clip lasting its attackInterval: the laser hits half way
/// through, and the swing is done at the end.
/// </summary>
internal class StarStrike_RangedLaserAttackBehaviour : StarStrike_AttackBehaviour
{
    private StarStrike_ArmyUnit unit;
    private float hitPoint;
    private float elapsed;

    public StarStrike_RangedLaserAttackBehaviour(StarStrike_ArmyBehaviourAdapter behaviour) : this(behaviour, 0.5f)
    {
    }

    /// <summary>
    /// hitPoint is the part of the swing (0 to 1) after which the hit lands.
    /// </summary>
    protected StarStrike_RangedLaserAttackBehaviour(StarStrike_ArmyBehaviourAdapter behaviour, float hitPoint)
    {
        unit = behaviour.GetOwnerUnit();
        this.hitPoint = hitPoint;
    }

    public void Start()
    {
        elapsed = 0f;
        unit.PlayAnimation("Attack1", false);
    }

    public void Update(StarStrike_Targetable targetable)
    {
        elapsed += Time.deltaTime;
    }

    public bool IsTimeToDealDamage()
    {
        return StarStrike_Comparison.TolerantGreaterThanOrEquals(elapsed, unit.attackInterval * hitPoint);
    }

    public bool IsDone()
    {
        return StarStrike_Comparison.TolerantGreaterThanOrEquals(elapsed, unit.attackInterval);
    }
}
