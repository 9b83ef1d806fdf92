using UnityEngine;

/// <summary>
/// Counts scaled time, so it stands still while the game is paused (timeScale 0).
/// </summary>
public class StarStrike_CountdownTimer
{
    public float countdownTime;
    private float elapsed;

    public StarStrike_CountdownTimer(float countdownTime)
    {
        this.countdownTime = countdownTime;
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
    }

    public void Reset()
    {
        elapsed = 0f;
    }

    public bool HasElapsed()
    {
        return StarStrike_Comparison.TolerantGreaterThanOrEquals(elapsed, countdownTime);
    }
}
