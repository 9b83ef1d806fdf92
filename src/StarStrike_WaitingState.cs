/*
 * Level-manager state that never reports done, so it never completes.
 */
using UnityEngine;

class StarStrike_WaitingState : StarStrike_LevelManagerStateAdapter
{
    public override bool IsDone()
    {
        return false;
    }
}
