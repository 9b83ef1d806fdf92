/// <summary>
/// A failed assertion throws, so the caller never goes on with a broken assumption.
/// </summary>
public static class StarStrike_Assertion
{
    public static void Assert(bool condition, string message)
    {
        if (!condition)
        {
            throw new System.InvalidOperationException(message);
        }
    }
}
