/*
 * Level-manager state that waits a fixed time after a wave spawns. Each push clears its done flag
 * and resets the countdown, and Update marks it done once the timer has elapsed.
 */
using UnityEngine;

class StarStrike_WaitAfterSpawnWave : StarStrike_LevelManagerStateAdapter
{
    private StarStrike_CountdownTimer waitTimer;

    public StarStrike_WaitAfterSpawnWave(float waitTimeBetweenWaves)
    {
        waitTimer = new StarStrike_CountdownTimer(waitTimeBetweenWaves);
    }

    public override void ProcessEvent(StarStrike_LevelManagerStateEvent stateEvent)
    {
        if (stateEvent == StarStrike_LevelManagerStateEvent.ON_PUSH)
        {
            UnmarkAsDone();
            waitTimer.Reset();
        }
    }

    public override void Update()
    {
        waitTimer.Update();
        if (waitTimer.HasElapsed())
        {
            MarkAsDone();
        }
    }
}
