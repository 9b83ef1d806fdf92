/// <summary>
/// Battle HUD switches. _CanMove lets the player move the Hero; the tutorial sets it.
/// </summary>
public static class HUDManager
{
    public static bool _CanMove;
}
