using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle HUD ("In Game EZGUI"). Each filled slot of the player's team gets its warrior
/// button, which brings that heroine (warriorPrefabs[mark]) for her price in water after her
/// cooldown, with her saved blood and attack. It also runs the water miner: water grows while
/// IN_GAME and m_bAddWater, up to maxWater, the Little Tree's maxMinerals at its saved level.
/// Each equipped special attack gets its spell button, holding that skill for the Hero.
/// </summary>
public class InGameUIDemo : MonoBehaviour
{
    /// <summary>Heroine prefabs by the army "mark" (ArmySelectControl's order).</summary>
    public GameObject[] warriorPrefabs;
    /// <summary>"Warrior Buttons/0" to "/4", one per team slot.</summary>
    public ActionButton[] warriorButtons;
    /// <summary>"Spell Buttons_new/0" onward.</summary>
    public ActionButton[] spellButtons;
    /// <summary>Where heroines come onto the lane.</summary>
    public Transform spawnPoint;

    public bool m_bAddWater = true;
    public float water;
    public float maxWater;
    public float waterPerSecond = 5f;

    void Start()
    {
        // As the assist screen shows it: a Little Tree not yet bought holds its first level's water.
        StarStrike_ObjectDefinition tree = GameObject.Find("ForrestConfiguration").GetComponent<FD_ForrestConfiguration>().GetDefinition("05LittleTreePlants");
        int treeLevel = Mathf.Max(PlayerPrefs.GetInt(tree.GetAttributeValue("key")), 1);
        maxWater = float.Parse(((FD_ObjectLevelDefinition)tree.GetLevelArray("level")[treeLevel - 1]).GetAttributeValue("maxMinerals"));
        ArrayList army = GameObject.Find("UserProfile").GetComponent<UserProfileManager>().getSelectedArmy();
        for (int i = 0; i < warriorButtons.Length; i++)
        {
            Dictionary<string, string> slot = i < army.Count ? (Dictionary<string, string>)army[i] : null;
            if (slot == null || slot["id"] == string.Empty)
            {
                warriorButtons[i].gameObject.SetActive(false);
                continue;
            }
            warriorButtons[i].action = new StarStrike_UnitCreatorAction(this,
                warriorPrefabs[int.Parse(slot["mark"])], float.Parse(slot["price"]), slot["id"]);
            warriorButtons[i].cooldownTimer.countdownTime = float.Parse(slot["cooldown"]);
        }
        ArrayList spells = GameObject.Find("UserProfile").GetComponent<UserProfileManager>().getSelectedSpecialAttack();
        for (int i = 0; i < spellButtons.Length; i++)
        {
            Dictionary<string, string> slot = i < spells.Count ? (Dictionary<string, string>)spells[i] : null;
            if (slot == null || slot["id"] == string.Empty)
            {
                spellButtons[i].gameObject.SetActive(false);
                continue;
            }
            Skill.SkillBase skill = new Skill.SkillBase(slot["id"], GameObject.Find("Hero"));
            skill.SkillLoad();
            spellButtons[i].action = new StarStrike_SkillAction(skill);
            spellButtons[i].cooldownTimer.countdownTime = skill.m_msg.GetCDTime();
        }
    }

    void Update()
    {
        if (m_bAddWater && StarStrike_GameStateManager.GetInstance().IsCurrentState(StarStrike_GameState.IN_GAME))
        {
            water = Mathf.Min(water + waterPerSecond * Time.deltaTime, maxWater);
        }
    }

    public ActionButton ReturnButton()
    {
        return spellButtons[0];
    }

    /// <summary>
    /// The HUD is its own water miner.
    /// </summary>
    public InGameUIDemo ReturnMiner()
    {
        return this;
    }
}
