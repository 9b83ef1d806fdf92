using UnityEngine;

/// <summary>
/// Counts the enemies of the level still to be killed. When the count reaches 0 the enemy side is
/// beaten, and TOM_BASE_DESTROYED is posted.
/// </summary>
public class KillEnemiesManager : MonoBehaviour
{
    public int enemiesLeft;

    public void KillEnemy()
    {
        enemiesLeft--;
        if (enemiesLeft == 0)
        {
            StarStrike_EventManagerInstance.GetInstance().PostEvent(
                new StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey>(StarStrike_EventType.TOM_BASE_DESTROYED));
        }
    }

    /// <summary>
    /// One more enemy to kill (a player unit went over to the enemy).
    /// </summary>
    public void KillEnemyAdd()
    {
        enemiesLeft++;
    }
}
