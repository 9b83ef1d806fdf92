/*
 * Lets the player switch between the easy and hard boss-level groups and open a level's detail
 * panel. SelectStateController keeps the last chosen group in PlayerPrefs, starting at 1, so the
 * choice survives restarts and is applied at Start and on each enable. Start wires the level
 * buttons of both groups to OnLevelIconClick, with each button's ID text as Data. A click closes
 * the door, after which OnDoorClosed swaps to the material panel and calls ShowBossLevelPanel.
 * Switching groups tweens the chosen group into the middle and pushes the other one down.
 */
using System.Collections;
using UnityEngine;
using EnumController;

namespace SelectState
{
    public static class SelectStateController
    {
        /// <summary>
        /// On first use the default 1 is written, so the value read and the value stored agree from
        /// then on.
        /// </summary>
        public static int GetBossLevelSelectState()
        {
            if (!PlayerPrefs.HasKey("bossLevelSelectState"))
            {
                PlayerPrefs.SetInt("bossLevelSelectState", 1);
            }
            return PlayerPrefs.GetInt("bossLevelSelectState");
        }

        public static void SetBossLevelSelectState(int value)
        {
            PlayerPrefs.SetInt("bossLevelSelectState", value);
        }
    }
}

/*
 * 组件描述：星系地图选择页面控制组件
 * */
public class SelectController : MonoBehaviour
{

    public UIButton easyBtn;
    public UIButton hardBtn;
    public GameObject easyObj;
    public GameObject hardObj;
    public GameObject bossLevel;

    public GameObject bossLevelMaterial;
    public Transform typeTrans;
    private UserProfileManager m_UserProf;
    private IUIObject iUIObj;
    /// <summary>
    /// Local y targets: a group starts at maxY, comes to rest at midY, and is pushed down to minY.
    /// </summary>
    private float maxY = 5.681322f, midY = -2.134038f, minY = -9.01795f;
    private float moveTime = 0.3f;
    private float delay = 0.2f;
    private float time = 0.6f;
    private iTween.EaseType type = iTween.EaseType.linear;
    /// <summary>
    /// Set by OnEnable and consumed once by LateUpdate, so the entry animation replays on each
    /// enable. On the first enable Start has already captured the original scales by then.
    /// </summary>
    private bool startMove = false;
    private Vector3 tempHardVec;
    private Vector3 tempEasyVec;
    private Vector3 typeTransVec;

    void Awake()
    {
        easyBtn.transform.localPosition = new Vector3(easyBtn.transform.localPosition.x, easyBtn.transform.localPosition.y, -100);
        hardBtn.transform.localPosition = new Vector3(hardBtn.transform.localPosition.x, hardBtn.transform.localPosition.y, -100);
        m_UserProf = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
    }

    void OnEnable()
    {
        startMove = true;
    }

    void Start()
    {
        Initial();
        // Initial leaves the hard group shown; HideOrShow then applies the saved choice, and also
        // saves it again.
        HideOrShow((Selection)SelectState.SelectStateController.GetBossLevelSelectState());
        easyBtn.SetValueChangedDelegate(OnEasyBtnClick);
        hardBtn.SetValueChangedDelegate(OnHardBtnClick);
        // Captured once, so DoTranslateFrom can restore the original scales and position before
        // each replay and the animations do not build on each other.
        tempHardVec = hardBtn.transform.parent.gameObject.transform.localScale;
        tempEasyVec = easyBtn.transform.parent.gameObject.transform.localScale;
        typeTransVec = typeTrans.localPosition;
    }

    void LateUpdate()
    {
        if (startMove == true)
        {
            startMove = false;
            DoTranslateFrom((Selection)SelectState.SelectStateController.GetBossLevelSelectState());
        }
    }

    /// <summary>
    /// When the tween finishes, iTween calls OnComplete on this GameObject by name and passes btn.
    /// </summary>
    Hashtable SetMoveHashParam(float y, UIButton btn)
    {
        Hashtable table = new Hashtable();
        table.Add("easetype", iTween.EaseType.easeInQuad);
        table.Add("looptype", iTween.LoopType.none);
        table.Add("y", y);
        table.Add("time", this.moveTime);
        table.Add("islocal", true);
        table.Add("oncomplete", "OnComplete");
        table.Add("oncompletetarget", this.gameObject);
        table.Add("oncompleteparams", btn);
        return table;
    }

    void OnEasyBtnClick(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);
        // Both buttons stay disabled during the tween. OnComplete later reactivates only the
        // button passed to MoveToPos, which is the other group's button; the chosen button remains
        // disabled from HideOrShow.
        easyBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        hardBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        HideOrShow(Selection.Easy);
        MoveToPos(easyObj, hardObj, hardBtn);

    }

    void OnHardBtnClick(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);
        easyBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        hardBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        HideOrShow(Selection.Hard);
        MoveToPos(hardObj, easyObj, easyBtn);
    }

    void OnComplete(UIButton btn)
    {
        btn.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
    }

    /// <summary>
    /// topObj移动到中间，bottomObj移动到最下方
    /// </summary>
    /// <param name="topObj">开启的组</param>
    /// <param name="bottomObj">被压下去的组</param>
    public void MoveToPos(GameObject topObj, GameObject bottomObj, UIButton btn)
    {
        Hashtable upObjTable = SetMoveHashParam(midY, btn);
        Hashtable downObjTable = SetMoveHashParam(minY, btn);

        // The top group is first moved to maxY, so it always slides down from the top into the
        // middle.
        topObj.transform.localPosition = new Vector3(topObj.transform.localPosition.x, maxY, topObj.transform.localPosition.z);
        topObj.SetActive(true);
        bottomObj.SetActive(true);
        iTween.tweens.Clear();
        iTween.MoveTo(topObj, upObjTable);
        iTween.MoveTo(bottomObj, downObjTable);
    }

    private void HideOrShow(Selection select)
    {
        if (select == Selection.Easy)
        {
            easyBtn.transform.FindChild("Icon").renderer.material.mainTexture = Resources.Load<Texture2D>("Images/active");
            hardBtn.transform.FindChild("Icon").renderer.material.mainTexture = Resources.Load<Texture2D>("Images/normal");
            easyObj.SetActive(true);
            hardObj.SetActive(false);
            easyBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            // The button that was not chosen is dimmed to gray 100/255; the chosen one is set back
            // to white.
            hardBtn.gameObject.renderer.material.color = new Color(100 / 255f, 100 / 255f, 100 / 255f);
            easyBtn.gameObject.renderer.material.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        }
        else if (select == Selection.Hard)
        {
            hardBtn.transform.FindChild("Icon").renderer.material.mainTexture = Resources.Load<Texture2D>("Images/active");
            easyBtn.transform.FindChild("Icon").renderer.material.mainTexture = Resources.Load<Texture2D>("Images/normal");
            hardObj.SetActive(true);
            easyObj.SetActive(false);
            hardBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            hardBtn.gameObject.renderer.material.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
            easyBtn.gameObject.renderer.material.color = new Color(100 / 255f, 100 / 255f, 100 / 255f);
        }
        SelectState.SelectStateController.SetBossLevelSelectState((int)select);
    }

    void Initial()
    {
        easyBtn.transform.FindChild("Icon").renderer.material.mainTexture = Resources.Load<Texture2D>("Images/active");
        hardBtn.transform.FindChild("Icon").renderer.material.mainTexture = Resources.Load<Texture2D>("Images/normal");

        // Each child of a group needs an "ID" SpriteText and a "BG" UIButton. The ID text becomes
        // the button's Data, which BossLevelMaterialsController parses as an int.
        for (int i = 0; i < easyObj.transform.childCount; i++)
        {
            Transform item = easyObj.transform.GetChild(i);
            string bossId = item.Find("ID").GetComponent<SpriteText>().Text;
            UIButton levelButton = item.Find("BG").GetComponent<UIButton>();
            levelButton.SetValueChangedDelegate(OnLevelIconClick);
            levelButton.Data = bossId;
        }

        hardBtn.transform.FindChild("Icon").renderer.material.mainTexture = Resources.Load<Texture2D>("Images/active");
        easyBtn.transform.FindChild("Icon").renderer.material.mainTexture = Resources.Load<Texture2D>("Images/normal");

        hardObj.SetActive(true);
        easyObj.SetActive(false);

        for (int i = 0; i < hardObj.transform.childCount; i++)
        {
            Transform item = hardObj.transform.GetChild(i);
            string bossId = item.Find("ID").GetComponent<SpriteText>().Text;
            UIButton levelButton = item.Find("BG").GetComponent<UIButton>();
            // Only the hard group's buttons are cleared before their delegate is set.
            levelButton.Clear();
            levelButton.SetValueChangedDelegate(OnLevelIconClick);
            levelButton.Data = bossId;
        }

    }

    void OnLevelIconClick(IUIObject obj)
    {
        // The clicked button is stored because the door callback takes no arguments.
        iUIObj = obj;
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        DoorController.instance.CloseDoor(OnDoorClosed);
    }

    void OnDoorClosed()
    {
        bossLevel.SetActive(false);
        bossLevelMaterial.SetActive(true);
        InitPlayerChoice.OpenInitBool();
        // The same Data string is stored as the game ID before the panel is filled from it.
        m_UserProf.setGameID(((IEZDragDrop)iUIObj).Data.ToString());
        bossLevelMaterial.transform.FindChild("Controller").GetComponent<BossLevelMaterialsController>().ShowBossLevelPanel(iUIObj);
    }

    /// <summary>
    /// Restores both button parents to their captured scales and animates them toward a y scale of
    /// 0.4 with an elastic ease. It then shows only the selected group, resets the type label to
    /// its captured position and animates it 10 units up.
    /// </summary>
    void DoTranslateFrom(Selection selection)
    {
        GameObject easyParent = easyBtn.transform.parent.gameObject;
        easyParent.transform.localScale = tempEasyVec;
        AnimationController.instance.DoScale(easyParent, new Vector3(easyParent.transform.localScale.x, 0.4f, easyParent.transform.localScale.z),
                                             1f, 0.4f, null, iTween.EaseType.easeOutElastic, true);

        GameObject hardParent = hardBtn.transform.parent.gameObject;
        hardParent.transform.localScale = tempHardVec;
        AnimationController.instance.DoScale(hardParent, new Vector3(hardParent.transform.localScale.x, 0.4f, hardParent.transform.localScale.z),
                                             1f, 0.6f, null, iTween.EaseType.easeOutElastic, true);

        if (selection == Selection.Easy)
        {
            easyObj.SetActive(true);
            hardObj.SetActive(false);
        }
        else
        {
            easyObj.SetActive(false);
            hardObj.SetActive(true);
        }

        typeTrans.localPosition = typeTransVec;
        AnimationController.instance.DoTranslate(typeTrans.gameObject, new Vector3(typeTrans.localPosition.x,
                                                typeTrans.localPosition.y + 10, typeTrans.localPosition.z), 0.6f, 0.5f, null, type, true);
    }
}
