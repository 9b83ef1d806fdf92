/// <summary>
/// One attack on the enemy base in range, timed like an attack on a unit.
/// </summary>
internal class StarStrike_AttackBaseAction : StarStrike_AttackUnitAction
{
    public StarStrike_AttackBaseAction(StarStrike_ArmyBehaviourAdapter behaviour, StarStrike_AttackBehaviour attack, string id)
        : base(behaviour, attack, id)
    {
    }

    protected override StarStrike_Targetable FindTarget()
    {
        return behaviour.GetEnemyBase();
    }
}
