using UnityEngine;

/// <summary>
/// A spell button's action: while IN_GAME it releases its skill once the skill is ready (its
/// cooldown over and no effect of it still running).
/// </summary>
public class StarStrike_SkillAction : StarStrike_ConditionalAction
{
    private Skill.SkillBase skill;

    public StarStrike_SkillAction(Skill.SkillBase skill)
    {
        this.skill = skill;
    }

    public bool CanBeExecuted()
    {
        return StarStrike_GameStateManager.GetInstance().IsCurrentState(StarStrike_GameState.IN_GAME)
            && skill.IsReady();
    }

    public void Execute()
    {
        skill.SkillRelease();
    }
}
