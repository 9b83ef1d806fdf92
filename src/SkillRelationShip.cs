/// <summary>
/// SkillBase passes HOSTILE as the scope (ring width) of far skills. 5 matches the fixed shift of
/// 5 that SkillFindTarget.Far returns for the rings next to the main one.
/// </summary>
public static class SkillRelationShip
{
    public const int HOSTILE = 5;
}
