/*
 * Handles the two mode buttons, named "Normal" and "Boos", with one instance on each and checktype
 * marking that instance's battle type. The first click on a mode highlights it and clears the
 * other mode's flags through SendMessage("InitBool"). A click on an already selected mode closes
 * the door and opens that mode's layer. On Start, when a "BattleType" key exists or the guide is
 * active, the instance whose checktype matches reopens its mode directly. Every such instance
 * restores the previous army selection and, after one second, shows lose tips and deletes the key.
 */
using UnityEngine;

public class ModeChoice : MonoBehaviour
{
    public Transform choiceMode;                    //小关卡模式选择层
    public Transform boosMode;                      //精英副本模式选择
    public Transform normalMode;                    //小关模式选择
    public Transform normalLayer;                   //小关购买层
    public Transform boosLayer;                     //BOSS层
    public GameObject playerChoose;                 //英雄选择界面
    public Transform armyUI;                        //英雄
    public GameObject bossLevel;                    //BOSS层下sub层
    public GameObject ArmySelect;                   //英雄选择框
    private Transform boosBG;
    private Transform normalBG;
    /// <summary>
    /// A mode opens only on a click made while its flag is already true; otherwise that click just
    /// sets the flag.
    /// </summary>
    private bool bossSelected;
    private bool normalSelected;
    public EnumController.BattleType checktype;
    ArmySelectControl armySelect;      //armyUI脚本

    private UserProfileManager userProfile;
    void Awake()
    {
        armySelect = armyUI.gameObject.GetComponent<ArmySelectControl>();
        // ReturnBool leaves normalSelected true, so the first click on Normal opens it at once,
        // while Boss needs two clicks.
        ReturnBool();
        boosBG = boosMode.FindChild("LightBG");
        normalBG = normalMode.FindChild("LightBG");
        userProfile = new UserProfileManager();
    }
    void Start()
    {
        //判断是否有BattleType的key //判断是否在新手引导阶段
        if (PlayerPrefs.HasKey("BattleType") || GuideInstance.Instance.CheckGuide()) //判断进入英雄战争界面是否是从战斗界面出来的
        {
            // With no key stored (the guide-only path), GetInt returns 0 and that value is cast.
            EnumController.BattleType type = (EnumController.BattleType)PlayerPrefs.GetInt("BattleType");//获得类型
            if (GuideInstance.Instance.CheckGuide())
            {
                // During the guide, the stored type is kept only when it is Boss and the guide is
                // at step 3; anything else falls back to Normal.
                if (type == EnumController.BattleType.Boss && GuideInstance.Instance.GetGuideStep() == 3)
                {
                    //如果引导到第三步
                }
                else
                {
                    type = EnumController.BattleType.Normal;//默认进入普通模式
                }
            }
            // Comparing with checktype lets only the matching instance switch layers.
            if (type == EnumController.BattleType.Normal && type == checktype)
            {
                transform.parent.gameObject.SetActive(false);
                normalLayer.gameObject.SetActive(true);
                InitPlayerChoice.OpenInitBool();        //打开初始化函数条件
                LevelMapInit.OpenInitBool();
                normalSelected = false;
                CutControl.instance.SetActive(EnumController.BtnType.Battleground);
            }
            else if (type == EnumController.BattleType.Boss && type == checktype)
            {
                choiceMode.gameObject.SetActive(false);
                boosLayer.gameObject.SetActive(true);
                playerChoose.gameObject.SetActive(true);
                InitPlayerChoice.OpenInitBool();
                bossSelected = false;
                // Every child of the boss layer is hidden first, so bossLevel is the only
                // sub-layer left visible.
                for (int i = 0; i < boosLayer.childCount; i++)
                {
                    Transform child = boosLayer.GetChild(i);
                    child.gameObject.SetActive(false);
                }
                bossLevel.SetActive(true);
                CutControl.instance.SetActive(EnumController.BtnType.Battleground);
            }
            // Runs for both mode instances, matching or not; the battle tab is the one shown.
            CutControl.instance.SetActive(EnumController.BtnType.Battleground);
            armySelect.ShowPreviousArmySelection();
            // Invoke uses the method name string; the one-second delay runs ShowLoseTips before
            // the key is removed.
            Invoke("DeleteBattleType", 1f);
        }
    }

    private void ShowLoseTips()
    {
        // At game level 3 or below the lose flag is cleared first, so the tips never show.
        if (userProfile.getGameLevel() <= 3)
        {
            UserProfileManager.SetLose(0);
        }
        if (PlayerPrefs.HasKey("BattleType") && UserProfileManager.GetLose() == 1)
        {

            LoadResourceController.ShowLoseTips();

        }
    }

    void OnMouseUp()
    {
        // A click on either mode advances guide step 3.
        if (GuideInstance.Instance.GetGuideStep() == 3)
        {
            GuideInstance.Instance.SaveGuideStep();
        }
        switch (transform.name)
        {
            case "Normal":
                AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
                // Resets the Boss instance's flags, so switching back to Boss takes two clicks
                // again.
                boosMode.SendMessage("InitBool");
                normalBG.gameObject.SetActive(true);
                boosBG.gameObject.SetActive(false);
                normalMode.gameObject.renderer.material.color = new Color(1, 1, 1);
                boosMode.gameObject.renderer.material.color = new Color(0.4f, 0.4f, 0.4f);
                if (normalSelected)
                {
                    // Entering the mode waits for the door animation.
                    DoorController.instance.CloseDoor(ToNormalMode);                    
                }
                else
                {
                    normalSelected = true;
                }
                break;
            case "Boos":
                AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
                normalMode.SendMessage("InitBool");
                normalBG.gameObject.SetActive(false);
                boosBG.gameObject.SetActive(true);
                normalMode.gameObject.renderer.material.color = new Color(0.4f, 0.4f, 0.4f);
                boosMode.gameObject.renderer.material.color = new Color(1, 1, 1);
                if (bossSelected)
                {
                    DoorController.instance.CloseDoor(ToBossMode); 
                }
                else
                {
                    bossSelected = true;
                }
                break;
            default:
                break;
        }
    }

    private void ToBossMode()
    {
        choiceMode.gameObject.SetActive(false);
        // Same layering as the Start path: hide every boss child, then show bossLevel.
        for (int i = 0; i < boosLayer.childCount; i++)
        {
            Transform child = boosLayer.GetChild(i);
            child.gameObject.SetActive(false);
        }
        bossLevel.SetActive(true);
        boosLayer.gameObject.SetActive(true);
        InitPlayerChoice.OpenInitBool();
        // Restores the earlier army choice before the selection screen is shown.
        HidePlayerChoice();
        playerChoose.SetActive(true);
        bossSelected = false;
        CutControl.instance.SetActive(EnumController.BtnType.Battleground);
    }
    private void ToNormalMode()
    {
        transform.parent.gameObject.SetActive(false);
        normalLayer.gameObject.SetActive(true);
        InitPlayerChoice.OpenInitBool();        //打开初始化函数条件
        LevelMapInit.OpenInitBool();
        normalSelected = false;
        HidePlayerChoice();
        playerChoose.SetActive(true);
        CutControl.instance.SetActive(EnumController.BtnType.Battleground);
    }

    #region 状态重置方法
    /// <summary>
    /// Clears both flags, so the next click on this mode only selects it.
    /// </summary>
    public void InitBool()
    {
        normalSelected = false;
        bossSelected = false;
    }
    public void ReturnBool()
    {
        normalSelected = true;
        bossSelected = false;
    }
    #endregion
    /// <summary>
    /// 隐藏只能英雄选择界面（将之前选择的英雄保存）
    /// </summary>
    private void HidePlayerChoice()
    {
        armySelect.ShowPreviousArmySelection();
    }
    /// <summary>
    /// 将背包传输过来的BattleType的key删除
    /// </summary>
    private void DeleteBattleType()
    {
        // Must run before the key is deleted, because ShowLoseTips checks HasKey("BattleType").
        ShowLoseTips();
        PlayerPrefs.DeleteKey("BattleType");
    }
}
