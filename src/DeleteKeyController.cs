/*
 * On start, deletes the BattleType preference and passes 0 to SetLose.
 */
using UnityEngine;

public class DeleteKeyController : MonoBehaviour
{
    void Start()
    {
        PlayerPrefs.DeleteKey("BattleType");
        UserProfileManager.SetLose(0);
    }
}
