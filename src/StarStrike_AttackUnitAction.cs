/// <summary>
/// One attack on the front enemy unit: the attack behaviour times it, and the owner's damage is
/// dealt once, when the behaviour says so, if the target still lives.
/// </summary>
internal class StarStrike_AttackUnitAction : StarStrike_Action
{
    protected StarStrike_ArmyBehaviourAdapter behaviour;
    private StarStrike_AttackBehaviour attack;
    private string id;
    private StarStrike_Targetable target;
    private bool damageDealt;

    public StarStrike_AttackUnitAction(StarStrike_ArmyBehaviourAdapter behaviour, StarStrike_AttackBehaviour attack, string id)
    {
        this.behaviour = behaviour;
        this.attack = attack;
        this.id = id;
    }

    protected virtual StarStrike_Targetable FindTarget()
    {
        return behaviour.GetNextTarget();
    }

    public string GetId()
    {
        return id;
    }

    public void OnPush()
    {
        target = FindTarget();
        damageDealt = false;
        attack.Start();
    }

    public void OnReveal()
    {
        OnPush();
    }

    public void Update()
    {
        attack.Update(target);
        if (!damageDealt && attack.IsTimeToDealDamage())
        {
            damageDealt = true;
            if (target.IsAlive())
            {
                target.ReceiveDamage(behaviour.GetOwnerUnit().m_Damage);
            }
        }
    }

    public void FixedUpdate()
    {
    }

    public void OnCover()
    {
    }

    public void OnPop()
    {
    }

    public bool IsDone()
    {
        return attack.IsDone();
    }
}
