using UnityEngine;

/// <summary>
/// A warrior button's action: while IN_GAME and the HUD has the water, it spends the price and
/// brings a heroine onto the lane at the HUD's spawn point, with the blood and attack of her saved
/// record (GetMeiziData, "grade'order'blood'attack").
/// </summary>
public class StarStrike_UnitCreatorAction : StarStrike_ConditionalAction
{
    private InGameUIDemo hud;
    private GameObject prefab;
    private float price;
    private string heroineId;

    public StarStrike_UnitCreatorAction(InGameUIDemo hud, GameObject prefab, float price, string heroineId)
    {
        this.hud = hud;
        this.prefab = prefab;
        this.price = price;
        this.heroineId = heroineId;
    }

    public bool CanBeExecuted()
    {
        return StarStrike_GameStateManager.GetInstance().IsCurrentState(StarStrike_GameState.IN_GAME)
            && hud.water >= price;
    }

    public void Execute()
    {
        hud.water -= price;
        StarStrike_ArmyUnit heroine = SummonByPosition(prefab, hud.spawnPoint.position, 0).GetComponent<StarStrike_ArmyUnit>();
        string[] record = GetMeiziData.instance.m_hasMeiZiDateTabel[heroineId].Split('\'');
        heroine.maxLife = int.Parse(record[2]);
        heroine.m_Damage = int.Parse(record[3]);
    }

    /// <summary>
    /// A new unit from prefab at position. level is not used (the skill CallBuddy passes 10).
    /// </summary>
    public static GameObject SummonByPosition(GameObject prefab, Vector3 position, int level)
    {
        return (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
    }
}
