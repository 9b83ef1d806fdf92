public static class StarStrike_Comparison
{
    private const float TOLERANCE = 0.0001f;

    /// <summary>
    /// a &gt;= b, also when a falls short of b by no more than float rounding.
    /// </summary>
    public static bool TolerantGreaterThanOrEquals(float a, float b)
    {
        return a >= b - TOLERANCE;
    }
}
