/// <summary>
/// Gives an army unit an attack-unit action and an attack-base action, each with its own separate
/// StarStrike_RangedPunchAttackBehaviour instance.
/// </summary>
class StarStrike_RangedPunchBehaviour : StarStrike_ArmyBehaviourAdapter
{	
	public StarStrike_RangedPunchBehaviour(StarStrike_ArmyUnit ownerUnit):base(ownerUnit)
	{
		AddAction(new StarStrike_AttackUnitAction(this, new StarStrike_RangedPunchAttackBehaviour(this), StarStrike_ArmyUnit.ATTACK_UNIT_ACTION));
		AddAction(new StarStrike_AttackBaseAction(this, new StarStrike_RangedPunchAttackBehaviour(this), StarStrike_ArmyUnit.ATTACK_BASE_ACTION));
		
	}
	
}
