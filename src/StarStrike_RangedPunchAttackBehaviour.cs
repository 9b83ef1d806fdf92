/// <summary>
/// A swing like the laser's, but the punch lands at the end of it.
/// </summary>
internal class StarStrike_RangedPunchAttackBehaviour : StarStrike_RangedLaserAttackBehaviour
{
    public StarStrike_RangedPunchAttackBehaviour(StarStrike_ArmyBehaviourAdapter behaviour) : base(behaviour, 1f)
    {
    }
}
