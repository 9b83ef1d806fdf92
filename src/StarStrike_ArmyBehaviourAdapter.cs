using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit's fighting mind: the enemies that came into its range (a queue, first come first
/// fought), the enemy base once in range, and its actions by id. It runs one action at a time:
/// attack the front enemy, else attack the base.
/// </summary>
internal class StarStrike_ArmyBehaviourAdapter
{
    private StarStrike_ArmyUnit ownerUnit;
    private StarStrike_TargetQueue targets;
    private StarStrike_Base enemyBase;
    private Dictionary<string, StarStrike_Action> actions = new Dictionary<string, StarStrike_Action>();
    private StarStrike_Action currentAction;

    public StarStrike_ArmyBehaviourAdapter(StarStrike_ArmyUnit ownerUnit)
    {
        this.ownerUnit = ownerUnit;
        targets = new StarStrike_TargetQueue(ownerUnit.owner);
    }

    protected void AddAction(StarStrike_Action action)
    {
        actions[action.GetId()] = action;
    }

    public StarStrike_ArmyUnit GetOwnerUnit()
    {
        return ownerUnit;
    }

    public StarStrike_ArmyUnit GetNextTarget()
    {
        return targets.Front();
    }

    public StarStrike_Base GetEnemyBase()
    {
        return enemyBase;
    }

    /// <summary>
    /// A living unit of the other side is queued; a base of the other side becomes the base in
    /// range.
    /// </summary>
    public void OnCollideWithBody(Collider body)
    {
        StarStrike_ArmyUnit unit = StarStrike_Utils.FindComponentThroughParent<StarStrike_ArmyUnit>(body.transform);
        if (unit != null)
        {
            if (unit.owner != ownerUnit.owner && unit.IsAlive())
            {
                targets.Enqueue(unit);
            }
            return;
        }
        StarStrike_Base otherBase = StarStrike_Utils.FindComponentThroughParent<StarStrike_Base>(body.transform);
        if (otherBase != null && otherBase.owner != ownerUnit.owner)
        {
            enemyBase = otherBase;
        }
    }

    public void RemoveUnit(StarStrike_ArmyUnit unit)
    {
        targets.Remove(unit);
    }

    public void ClearUnit()
    {
        targets.Clear();
        enemyBase = null;
    }

    public bool HasEnemyInCombat()
    {
        // Units that died in range leave no exit message, so they are dropped here.
        while (!targets.IsEmpty() && !targets.Front().IsAlive())
        {
            targets.Dequeue();
        }
        return !targets.IsEmpty();
    }

    /// <summary>
    /// Runs the current action, or starts the next one. False when there is nothing to fight, so
    /// the unit may walk.
    /// </summary>
    public bool Update()
    {
        if (currentAction == null)
        {
            if (HasEnemyInCombat())
            {
                currentAction = actions[StarStrike_ArmyUnit.ATTACK_UNIT_ACTION];
            }
            else if (enemyBase != null && enemyBase.IsAlive())
            {
                currentAction = actions[StarStrike_ArmyUnit.ATTACK_BASE_ACTION];
            }
            else
            {
                return false;
            }
            currentAction.OnPush();
        }
        currentAction.Update();
        if (currentAction.IsDone())
        {
            currentAction.OnPop();
            currentAction = null;
        }
        return true;
    }
}
