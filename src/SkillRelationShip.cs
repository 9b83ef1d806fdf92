/// <summary>
/// SkillBase passes HOSTILE as the scope (ring width) of far skills; SkillFindTarget.Far puts the
/// rings next to the main one a scope away.
/// </summary>
public static class SkillRelationShip
{
    public const int HOSTILE = 5;
}
