using System.Collections.Generic;

/// <summary>
/// Stack of game states; the top one is the current state. One instance outlives every scene.
/// </summary>
public class StarStrike_GameStateManager
{
    private static StarStrike_GameStateManager instance = new StarStrike_GameStateManager();

    private Stack<StarStrike_GameState> states = new Stack<StarStrike_GameState>();

    public static StarStrike_GameStateManager GetInstance()
    {
        return instance;
    }

    public void Push(StarStrike_GameState state)
    {
        states.Push(state);
    }

    /// <summary>
    /// False while the stack is empty.
    /// </summary>
    public bool IsCurrentState(StarStrike_GameState state)
    {
        return states.Count > 0 && states.Peek() == state;
    }

    /// <summary>
    /// Drops every state, so a new battle does not start in the last one's states.
    /// </summary>
    public void Clear()
    {
        states.Clear();
    }
}
