/*
 * Switches the scene between four tabs: ready room, battleground, research and welfare. Each tab
 * has a button and a title, and all eight route to OnButtonClick. A click plays a sound, brings
 * that tab's title forward in z and stores the tab tag in topIconName. It then asks DoorController
 * to close the door with OnTopIconClick as the callback, and that callback runs the matching Show
 * method. Each Show method toggles panels, frees all buttons through SetControlStateToNORMAL, then
 * disables the pair of the tab now shown. The static instance lets other components reach this
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

//战斗场景顶端快捷按钮图片变化的事件
public class CutControl : MonoBehaviour
{
    public GameObject userUI;
    public UIButton readyRommButton;
    public UIButton battlegroundButton;
    public UIButton researchButton;
    public UIButton welfareButton;
    public GameObject research;
    public GameObject welfare;
    public GameObject battleground;              //战斗场景
    public GameObject chioceMode;                //角色选择模式
    public GameObject normalMode;
    public GameObject preparationRoom;          //战斗前上阵界面
    public GameObject selectLevel;              //选择战役级别
    public GameObject boosMode;
    public ModeChoice boosButton;
    public ModeChoice normalButton;
    public GameObject readyRoom;
    public GameObject playerChoose;
    public UIButton readyRoomTitle;
    public UIButton battlegroundTitle;
    public UIButton researchTitle;
    public UIButton welfareTitle;
    public GameObject preparationArmy;            //士兵
    public GameObject preparationSkill;
    public GameObject preparationStaticUI;
    public Transform rewardItems;
    public GameObject Common;                 //普通
    public GameObject meiZi;
    private bool cut;
    public GameObject Skill;                 //技能
    public PreparationControl Delegate;
    public GameObject ArmyControl;           //上阵界面
    public GameObject Army;
    private Color gray = new Color(0.60888886f, 0.60888886f, 0.60888886f);
    private Color white = Color.white;
    /// <summary>
    /// Tag of the tab chosen by the last click, read later by OnTopIconClick once the door has
    /// closed; while it is still empty, OnTopIconClick matches no case and shows nothing.
    /// </summary>
    private string topIconName = string.Empty;
    public MusicPlayer music;
    private int id;
    public GameObject setButton;
    public GameObject setControl;
    /// <summary>
    /// OnTopIconClick sets this to false only when the welfare tab opens and back to true for every
    /// other tab.
    /// </summary>
    public bool isFirstCome = true;                     //这个变量是来判断选择到角色之前有没有在福利界面
    public EnumController.BtnType btnType = EnumController.BtnType.None;
    //播放动画移动的方式
    private iTween.EaseType moveType = iTween.EaseType.linear;

    private static GameObject _readyRommButton;
    private static GameObject _battlegroundButton;
    private static GameObject _researchButton;
    private static GameObject _welfareButton;
    public GameObject WelfareTiShi;                 //福利界面的提示
    public GameObject WelfareTiShiZhu;
    public SpriteText txtDetails;                  // 玩家领取到大喇叭
    public SpriteText txtDetailsZhu;                 //玩家领取到主菜单的大喇叭
    /// <summary>
    /// Assigned in Awake, so components that read it in their own Start, such as GoldDialogControl
    /// reading userUI, find it already set.
    /// </summary>
    public static CutControl instance;
    public SpriteText currentCoin;
    public GameObject globalMask;
    public GameObject globalMask2;
    private float delay;
    private static Dictionary<string, int> ep;
    private static Dictionary<string, int> eq;
    /// <summary>
    /// Duration passed to DoScaleTo by both SetFalse and SetFalseZhu when they shrink a hint away.
    /// </summary>
    private float moveTime = 0.4f;                     //设置动画的时间

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        #region 初始化备战按钮的点击响应
        // All four titles are pushed back to z 10 and the current tab's title is brought forward
        // to -1; every tab switch repeats this pattern with its own title.
        List<GameObject> btnList = new List<GameObject>();
        btnList.Add(readyRoomTitle.gameObject);
        btnList.Add(battlegroundTitle.gameObject);
        btnList.Add(researchTitle.gameObject);
        btnList.Add(welfareTitle.gameObject);
        SetGameObjectZPos(btnList, 10);
        SetGameObjectZPos(readyRoomTitle.gameObject, -1);

        // The ready room is the default panel until a click or the check below chooses another.
        research.SetActive(false);
        battleground.SetActive(false);
        welfare.SetActive(false);
        readyRoom.SetActive(true);
        // The current tab's button is disabled so clicking it again cannot restart the same
        // transition; ShowBattleground below frees it again when the battle tab opens instead.
        readyRommButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        readyRoomTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);

        // A stored BattleType key, or a true result from GuideInstance.CheckGuide, opens the
        // battleground tab at once without the door animation; the click delegates below are set
        // up either way.
        if (PlayerPrefs.HasKey("BattleType") || GuideInstance.Instance.CheckGuide())
        {
            ShowBattleground();
        }

        // All eight buttons share one handler that tells them apart by tag, so each button must
        // carry the same tag as its title for both to open the same tab.
        readyRoomTitle.SetValueChangedDelegate(OnButtonClick);
        battlegroundTitle.SetValueChangedDelegate(OnButtonClick);
        researchTitle.SetValueChangedDelegate(OnButtonClick);
        welfareTitle.SetValueChangedDelegate(OnButtonClick);

        readyRommButton.SetValueChangedDelegate(OnButtonClick);
        battlegroundButton.SetValueChangedDelegate(OnButtonClick);
        researchButton.SetValueChangedDelegate(OnButtonClick);
        welfareButton.SetValueChangedDelegate(OnButtonClick);

        #endregion

        LoadResourceController.ShowDoor();          //窗口影藏
    }

    #region 大门影藏效果，主界面，军队准备界面，士兵界面每个界面影藏的实现
    /// <summary>
    /// Opens the battleground through the door: the click sound plays, and ShowBattleground runs
    /// only as the CloseDoor callback, unlike the direct call in Start.
    /// </summary>
    public void OnCompelete_ShowBattleground()
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        DoorController.instance.CloseDoor(ShowBattleground);
    }
    #endregion

    /// <summary>
    /// 响应顶端按钮的点击事件
    /// </summary>
    /// <param name='obj'>
    /// Object.
    /// </param>
    public void OnButtonClick(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        // The switch is on the clicked object's tag; any tag outside the four cases still plays
        // the sound above but changes nothing.
        switch (obj.transform.tag)
        {
            case "Preparation":

                List<GameObject> btnList1 = new List<GameObject>();
                btnList1.Add(readyRoomTitle.gameObject);
                btnList1.Add(battlegroundTitle.gameObject);
                btnList1.Add(researchTitle.gameObject);
                btnList1.Add(welfareTitle.gameObject);
                SetGameObjectZPos(btnList1, 10);
                SetGameObjectZPos(readyRoomTitle.gameObject, -1);
                topIconName = "Preparation";
                // The panel is not switched here: OnTopIconClick reads topIconName when CloseDoor
                // calls it, so topIconName has to be set before this call.
                DoorController.instance.CloseDoor(OnTopIconClick);
                // The preparation, research and battleground cases delete BattleType so the next
                // Start no longer jumps straight to the battleground; the welfare case leaves the
                // key in place.
                PlayerPrefs.DeleteKey("BattleType");
                break;
            case "Research":
                List<GameObject> btnList2 = new List<GameObject>();
                btnList2.Add(readyRoomTitle.gameObject);
                btnList2.Add(battlegroundTitle.gameObject);
                btnList2.Add(researchTitle.gameObject);
                btnList2.Add(welfareTitle.gameObject);
                SetGameObjectZPos(btnList2, 10);
                SetGameObjectZPos(researchTitle.gameObject, -1);
                topIconName = "Research";
                DoorController.instance.CloseDoor(OnTopIconClick);
                PlayerPrefs.DeleteKey("BattleType");
                break;
            case "Welfare":
                List<GameObject> btnList3 = new List<GameObject>();
                btnList3.Add(readyRoomTitle.gameObject);
                btnList3.Add(battlegroundTitle.gameObject);
                btnList3.Add(researchTitle.gameObject);
                btnList3.Add(welfareTitle.gameObject);
                SetGameObjectZPos(btnList3, 10);
                SetGameObjectZPos(welfareTitle.gameObject, -1);
                topIconName = "Welfare";
                DoorController.instance.CloseDoor(OnTopIconClick);
                break;
            case "Battleground":
                List<GameObject> btnList4 = new List<GameObject>();
                btnList4.Add(readyRoomTitle.gameObject);
                btnList4.Add(battlegroundTitle.gameObject);
                btnList4.Add(researchTitle.gameObject);
                btnList4.Add(welfareTitle.gameObject);
                SetGameObjectZPos(btnList4, 10);
                SetGameObjectZPos(battlegroundTitle.gameObject, -1);
                topIconName = "Battleground";
                DoorController.instance.CloseDoor(OnTopIconClick);
                PlayerPrefs.DeleteKey("BattleType");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 播放语音并显示对应台词
    /// </summary>
    /// <param name="theId"></param>
    public void PlayAudio(int theId)
    {
        // Reads a ';'-separated list of voice ids for theId from the role table and picks one at
        // random; for example "3;7" splits into two entries and Random.Range(0, 2) returns 0 or 1.
        string audioArrayString = UserFile.Instance.ReadString(theId.ToString(), "WelfareAudioId", UserFile.Instance.m_hasRoleDicContent);
        string[] voiceIds = audioArrayString.Split(';');
        // Random.Range with int bounds excludes the upper bound, so the index always stays within
        // voiceIds.
        int index = UnityEngine.Random.Range(0, voiceIds.Length);
        // int.Parse throws on an empty or non-numeric entry, so an empty list or a trailing ';' in
        // the table makes this line fail.
        int voiceId = int.Parse(voiceIds[index]);
        music.Play(voiceId, false, 1);
        // The chosen voice id is also the row key for its dialogue text in the music table.
        string dialogue = UserFile.Instance.ReadString(voiceId.ToString(), "Dialogue", UserFile.Instance.m_hasMusicDicContent);
        // The hint is shown with the dialogue and handed straight to SetFalseZhu, which starts
        // shrinking it away.
        WelfareTiShiZhu.SetActive(true);
        txtDetailsZhu.Text = dialogue;
        SetFalseZhu();
    }
    /// <summary>
    /// 影藏主界面大喇叭
    /// </summary>
    public void SetFalseZhu()
    {
        // Only x and y go to zero while z keeps its current scale; the delegate deactivates the
        // hint so it can be shown again by PlayAudio.
        AnimationController.instance.DoScaleTo(WelfareTiShiZhu, new Vector3(0, 0, WelfareTiShiZhu.gameObject.transform.localScale.z),
             moveTime,
             MusicPlayer.shichang,
            delegate
            {
                WelfareTiShiZhu.SetActive(false);
            }
            , moveType, true);
    }
    //显示研究界面
    private void ShowResearch()
    {
        research.SetActive(true);
        welfare.SetActive(false);
        battleground.SetActive(false);
        chioceMode.SetActive(false);
        normalMode.SetActive(false);
        preparationRoom.SetActive(false);
        selectLevel.SetActive(true);
        boosMode.SetActive(false);
        boosButton.ReturnBool();
        normalButton.ReturnBool();
        LevelControl.InitCount();
        readyRoom.SetActive(false);
        battleground.SetActive(false);
        welfare.SetActive(false);
        research.SetActive(true);
        // Every child of research is hidden first, then MainMeiZi and, inside it, only MeiZiChoose
        // are shown again, so whichever research sub-panel was open last is closed.
        for (int i = 0; i < research.transform.childCount; i++)
        {
            research.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Transform.Find returns null when no child has that name, so the next line throws if
        // MainMeiZi is missing or renamed.
        Transform meizi = research.transform.Find("MainMeiZi");
        meizi.gameObject.SetActive(true);

        for (int j = 0; j < meizi.transform.childCount; j++)
        {
            meizi.transform.GetChild(j).gameObject.SetActive(false);
        }

        meizi.transform.Find("MeiZiChoose").gameObject.SetActive(true);
        HideRewardItems();
        ChooseControl.ins.ShowMeiziData();
        playerChoose.SetActive(false);
        setButton.SetActive(false);
        setControl.SetActive(false);

        // All pairs are freed first and only then is the research pair disabled; in the reverse
        // order research would end up enabled.
        SetControlStateToNORMAL();

        researchButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        researchTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);

        ChooseControl.ins.Init();
    }
    //显示福利界面
    private void ShowWelfare()
    {
        chioceMode.SetActive(false);
        normalMode.SetActive(false);
        preparationRoom.SetActive(false);
        selectLevel.SetActive(true);
        boosMode.SetActive(false);
        boosButton.ReturnBool();
        normalButton.ReturnBool();
        LevelControl.InitCount();
        research.SetActive(false);
        readyRoom.SetActive(false);
        battleground.SetActive(false);
        welfare.SetActive(true);
        // Same reset as in ShowResearch: every child of welfare is hidden and only MainWelfare is
        // shown again.
        for (int i = 0; i < welfare.transform.childCount; i++)
        {
            welfare.transform.GetChild(i).gameObject.SetActive(false);
        }

        welfare.transform.Find("MainWelfare").gameObject.SetActive(true);

        HideRewardItems();

        playerChoose.SetActive(false);
        meiZi.SetActive(true);
        setButton.SetActive(false);
        setControl.SetActive(false);

        SetControlStateToNORMAL();

        welfareButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        welfareTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }
    //显示战斗准备界面
    private void ShowBattleground()
    {
        #region 设置备战按钮的点击响应

        // Repeats the z layering of the battleground click case, because Start calls this method
        // directly with no click before it.
        List<GameObject> btnList1 = new List<GameObject>();
        btnList1.Add(readyRoomTitle.gameObject);
        btnList1.Add(battlegroundTitle.gameObject);
        btnList1.Add(researchTitle.gameObject);
        btnList1.Add(welfareTitle.gameObject);
        SetGameObjectZPos(btnList1, 10);
        SetGameObjectZPos(battlegroundTitle.gameObject, -1);
        #endregion
        research.SetActive(false);
        welfare.SetActive(false);
        battleground.SetActive(true);
        chioceMode.SetActive(true);
        normalMode.SetActive(false);
        preparationRoom.SetActive(false);
        selectLevel.SetActive(true);
        boosMode.SetActive(false);

        // Normal mode is marked as the default choice: its LightBG is shown and its color set to
        // white, while the boss button loses its LightBG and is dimmed to 0.4 gray.
        boosButton.ReturnBool();
        boosButton.transform.FindChild("LightBG").gameObject.SetActive(false);
        boosButton.gameObject.renderer.material.color = new Color(0.4f, 0.4f, 0.4f);

        normalButton.ReturnBool();
        normalButton.transform.FindChild("LightBG").gameObject.SetActive(true);
        normalButton.gameObject.renderer.material.color = new Color(1f, 1f, 1f);
        readyRoom.SetActive(false);
        LevelControl.InitCount();
        HideRewardItems();

        // Like the other Show methods, this one hides playerChoose, setButton, setControl and the
        // reward items, so none of them stays visible across a tab switch.
        playerChoose.SetActive(false);
        setButton.SetActive(false);
        setControl.SetActive(false);
        SetControlStateToNORMAL();

        battlegroundButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        battlegroundTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);

    }
    //显示主界面
    private void ShowPreparation()
    {
        research.SetActive(false);
        welfare.SetActive(false);
        battleground.SetActive(false);
        chioceMode.SetActive(false);
        normalMode.SetActive(false);
        preparationRoom.SetActive(false);
        // Unlike the other three tabs, the ready room hides selectLevel too.
        selectLevel.SetActive(false);
        boosMode.SetActive(false);

        boosButton.ReturnBool();
        normalButton.ReturnBool();
        LevelControl.InitCount();
        preparationStaticUI.SetActive(true);
        Delegate.ShowArmy();
        ArmyControl.GetComponent<ArmySelectControl>().HideAndReturn();
        preparationSkill.SetActive(false);
        Army.SetActive(false);
        Common.SetActive(false);
        HideRewardItems();
        readyRoom.SetActive(true);
        playerChoose.SetActive(false);
        setButton.SetActive(false);
        setControl.SetActive(false);

        SetControlStateToNORMAL();

        readyRommButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        readyRoomTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);

    }
    /// <summary>
    /// Enumerating a Transform yields only its direct children, so only those are deactivated;
    /// deeper objects are hidden with their parent but keep their own active state.
    /// </summary>
    private void HideRewardItems()
    {
        foreach (Transform child in rewardItems)
        {
            child.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only the local z changes, with x and y kept; titles use 10 for tabs in the background and -1
    /// for the current one.
    /// </summary>
    private void SetGameObjectZPos(GameObject obj, int z)
    {
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, z);
    }
    /// <summary>
    /// A null list is ignored, but a null element inside it would throw in the single-object
    /// overload.
    /// </summary>
    private void SetGameObjectZPos(List<GameObject> list, int z)
    {
        if (list != null)
        {
            foreach (GameObject obj in list)
            {
                SetGameObjectZPos(obj, z);
            }
        }
    }
    /// <summary>
    /// 影藏福利界面的提示
    /// </summary>
    public void SetFalse()
    {
        // Same shrink-and-deactivate sequence as SetFalseZhu, applied to the welfare hint
        // WelfareTiShi.
        AnimationController.instance.DoScaleTo(WelfareTiShi, new Vector3(0, 0, WelfareTiShi.gameObject.transform.localScale.z),
            moveTime,
            MusicPlayer.shichang,
            delegate
            {
                WelfareTiShi.SetActive(false);
            }
            , moveType, true);
    }
    /// <summary>
    /// Every Show method calls this before disabling its own pair, so exactly one tab pair is
    /// disabled after a switch.
    /// </summary>
    private void SetControlStateToNORMAL()
    {
        readyRommButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        readyRoomTitle.SetControlState(UIButton.CONTROL_STATE.NORMAL);

        battlegroundButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        battlegroundTitle.SetControlState(UIButton.CONTROL_STATE.NORMAL);

        researchButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        researchTitle.SetControlState(UIButton.CONTROL_STATE.NORMAL);

        welfareButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        welfareTitle.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }
    /// <summary>
    /// 顶端按钮的响应，切换到下一界面
    /// </summary>
    private void OnTopIconClick()
    {
        // Runs as the door-close callback; welfare also plays a voice line for RandomMeiZi.meiziID
        // right after its panel is shown.
        switch (topIconName)
        {
            case "Preparation":
                ShowPreparation();
                isFirstCome = true;
                break;
            case "Battleground":
                ShowBattleground();
                isFirstCome = true;
                break;
            case "Research":
                ShowResearch();
                isFirstCome = true;
                break;
            case "Welfare":
                ShowWelfare();
                PlayAudio(RandomMeiZi.meiziID);
                isFirstCome = false;
                break;
        }
    }
    /// <summary>
    /// 设置点击按钮恢复用到的状态
    /// </summary>
    /// <param name='type'>
    /// Type.
    /// </param>
    public void SetActive(EnumController.BtnType type)
    {
        // Sets the pair for the given tab to HOVER; BtnType.None or any other value matches no
        // case and leaves all buttons as they are.
        switch (type)
        {
            case EnumController.BtnType.ReadyRoom:
                readyRommButton.SetControlState(UIButton.CONTROL_STATE.HOVER);
                readyRoomTitle.SetControlState(UIButton.CONTROL_STATE.HOVER);
                break;
            case EnumController.BtnType.Battleground:
                battlegroundButton.SetControlState(UIButton.CONTROL_STATE.HOVER);
                battlegroundTitle.SetControlState(UIButton.CONTROL_STATE.HOVER);
                break;
            case EnumController.BtnType.Research:
                researchButton.SetControlState(UIButton.CONTROL_STATE.HOVER);
                researchTitle.SetControlState(UIButton.CONTROL_STATE.HOVER);
                break;
            case EnumController.BtnType.Welfare:
                welfareButton.SetControlState(UIButton.CONTROL_STATE.HOVER);
                welfareTitle.SetControlState(UIButton.CONTROL_STATE.HOVER);
                break;
        }
    }
    /// <summary>
    /// 锁定按钮，显示当前界面
    /// </summary>
    /// <param name='type'>
    /// Type.
    /// </param>
    public void SetDisabled(EnumController.BtnType type)
    {
        // Unlike the Show methods, this does not free the other pairs first, so several tabs can
        // end up disabled together.
        switch (type)
        {
            case EnumController.BtnType.ReadyRoom:
                readyRommButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                readyRoomTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                break;
            case EnumController.BtnType.Battleground:
                battlegroundButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                battlegroundTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                break;
            case EnumController.BtnType.Research:
                researchButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                researchTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                break;
            case EnumController.BtnType.Welfare:
                welfareButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                welfareTitle.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                break;
        }
    }
}
