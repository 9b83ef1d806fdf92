using UnityEngine;

/// <summary>
/// A warrior button's action: while IN_GAME and the HUD has the water, it spends the price and
/// brings a heroine onto the lane at the HUD's spawn point.
/// </summary>
public class StarStrike_UnitCreatorAction : StarStrike_ConditionalAction
{
    private InGameUIDemo hud;
    private GameObject prefab;
    private float price;

    public StarStrike_UnitCreatorAction(InGameUIDemo hud, GameObject prefab, float price)
    {
        this.hud = hud;
        this.prefab = prefab;
        this.price = price;
    }

    public bool CanBeExecuted()
    {
        return StarStrike_GameStateManager.GetInstance().IsCurrentState(StarStrike_GameState.IN_GAME)
            && hud.water >= price;
    }

    public void Execute()
    {
        hud.water -= price;
        SummonByPosition(prefab, hud.spawnPoint.position, 0);
    }

    /// <summary>
    /// A new unit from prefab at position. The skill CallBuddy passes 10 as level; its meaning is
    /// not known, and it is not used.
    /// </summary>
    public static GameObject SummonByPosition(GameObject prefab, Vector3 position, int level)
    {
        return (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
    }
}
