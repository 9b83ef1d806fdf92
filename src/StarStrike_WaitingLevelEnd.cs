/*
 * Level-manager state whose IsDone always returns false, so it never completes.
 */
using UnityEngine;

class StarStrike_WaitingLevelEnd : StarStrike_LevelManagerStateAdapter
{
    public override bool IsDone()
    {
        return false;
    }
}
