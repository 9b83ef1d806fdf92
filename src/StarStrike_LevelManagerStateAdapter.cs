/// <summary>
/// A level-manager state that does nothing per frame and is done once marked so.
/// </summary>
internal class StarStrike_LevelManagerStateAdapter : StarStrike_LevelManagerState
{
    private bool done;

    public virtual void Update()
    {
    }

    public virtual bool IsDone()
    {
        return done;
    }

    public virtual void ProcessEvent(StarStrike_LevelManagerStateEvent stateEvent)
    {
    }

    protected void MarkAsDone()
    {
        done = true;
    }

    protected void UnmarkAsDone()
    {
        done = false;
    }
}
