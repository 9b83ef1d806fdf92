/*
 * Handles buying power from the power tip. If the coin balance reaches UserPower.buyCost, power is
 * set (not added) to UserPower.defaultVal, coins are deducted, a success tip is shown and the boss
 * material panel is turned off and on again so its OnEnable runs once more. Otherwise only a tip
 * saying there is not enough currency is shown.
 */
using UnityEngine;
using UsePowerNS;
/*
 * 组件描述：购买体力控件
 * */
public class BuyUserPowerController : MonoBehaviour
{
    public UIButton confirm;
    public UIButton cancel;
    public SpriteText coin;
    public GameObject needUserPowerTips;
    public GameObject tipsWin;
    public SpriteText tips1;
    public GameObject bossLevelMaterial;

    void Start()
    {
        confirm.SetValueChangedDelegate(OnConfirmBtnClick);
        cancel.SetValueChangedDelegate(OnCancelBtnClick);
        coin.Text = UserPower.buyCost.ToString();

    }

    void OnConfirmBtnClick(IUIObject obj)
    {
        int needCost = CommonMethods.UserGold.GetCoin();
        int cost = UserPower.buyCost;
        // Nothing is changed when the balance is short.
        if (needCost < cost)
        {
            needUserPowerTips.SetActive(false);
            tipsWin.SetActive(true);
            tips1.Text = "软妹币不足！";

        }
        else
        {
            UserPower.SetUserPower(UserPower.defaultVal);
            CommonMethods.UserGold.SaveCoin(CommonMethods.UserGold.GetCoin() - 1000);
            needUserPowerTips.SetActive(false);
            tipsWin.SetActive(true);
            tips1.Text = "购买成功！";
            bossLevelMaterial.SetActive(false);
            bossLevelMaterial.SetActive(true);
        }
    }

    void OnCancelBtnClick(IUIObject obj)
    {
        needUserPowerTips.SetActive(false);
    }
}
