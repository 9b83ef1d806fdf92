/*
 * On each enable, shows the stored energy count and, as the maximum, the default starting value.
 */
using UnityEngine;

public class UserPowerController : MonoBehaviour {

    public SpriteText currentUserPower;
    public SpriteText maxUserPower;

    void OnEnable()
    {
        currentUserPower.Text = UsePowerNS.UserPower.GetUserPower().ToString();
        maxUserPower.Text = UsePowerNS.UserPower.defaultVal.ToString();
        
    }
}
