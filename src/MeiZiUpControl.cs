/*
 * Runs the level-up and rank-up screen for the character whose id ChooseControl holds in
 * beClickId, plus a pop-up listing the levels where a needed material drops. Each character's
 * progress is stored in GetMeiziData's table as "grade'order'blood'attack", costs and formulas
 * come from UserFile tables, and owned materials come from MaterialControl's table. The load chain
 * GetData → ReadAdv → Judge → ReadValue → ShowDate → GetRange must run in that order, because each
 * step reads fields the one before it set. On confirmation, SureDoAdv or Sure deducts materials
 * and the PlayerPrefs "coin" value. ChangeMeiZiData then writes the new record and reruns the
 * chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MeiZiUpControl : MonoBehaviour
{
    /// <summary>
    /// Played by PlayAudio with one id picked from the character's UpgradeAudioId list.
    /// </summary>
    public MusicPlayer music;
    private GetMeiziData meiziData;
    /// <summary>
    /// Same dictionary object as GetMeiziData's table, so writes here change the singleton's data
    /// directly. Keys are character ids as strings, and values are "grade'order'blood'attack",
    /// split on the apostrophe.
    /// </summary>
    private Dictionary<string, string> m_hasMeiZiDateTabel;
    public GameObject allOrder;
    private MaterialControl materialControl;
    /// <summary>
    /// Owned count per material id string, taken from MaterialControl and edited in place before
    /// materialControl.SaveData persists it. Every id read from it must be present, or the indexer
    /// throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, int> materialDic;
    public int[] MeiZiId;
    public SpriteText nameLabel;
    public SpriteText gradeLabel;
    public SpriteText orderLabel;
    public SpriteText attackLabel;
    public SpriteText bloodLabel;
    public SpriteText coinLabel;
    public SpriteText UniqueSkillNameLabel;
    public SpriteText UniqueSkillIntroduceLabel;
    public SpriteText IntroduceLabel;
    public SpriteText rCostLabel;
    public SpriteText advCostLabel;
    /// <summary>
    /// grade, order, blood, attack and coin are filled by GetData from the stored record and
    /// PlayerPrefs, and the upgrade formulas read them.
    /// </summary>
    private int grade;
    private int order;
    private int blood;
    private int attack;
    private int coin;
    private string name;
    private string UniqueSkillName;
    private string UniqueSkillIntroduce;
    private string Introduce;
    /// <summary>
    /// rCoin is the level-up price set by GetRange through CostCoin, and advCoin copies advCostCoin
    /// when the next step is a rank-up.
    /// </summary>
    private int rCoin;
    private int advCoin;
    /// <summary>
    /// Base and amend pairs from ReadValue feed the linear formulas LaterBlood, LaterAttack and
    /// CostCoin.
    /// </summary>
    private int baseBlood;
    private int amendBlood;
    private int baseAttack;
    private int amendAttack;
    private int baseCoin;
    private int amendCoin;
    /// <summary>
    /// One array per order value 0 to 8, chosen by Judge. GetRange reads only index 1, which
    /// becomes maxGrade, the grade at which a rank-up replaces a level-up.
    /// </summary>
    public int[] whiteArr;
    public int[] greenArr;
    public int[] greenOneArr;
    public int[] greenTwoArr;
    public int[] greenThirdArr;
    public int[] blueArr;
    public int[] blueOneArr;
    public int[] blueTwoArr;
    public int[] blueThirdArr;
    public GameObject meizi;
    public GameObject shadow;
    public GameObject cvName;
    public GameObject meiziChoose;
    public GameObject mat;
    public MeiZiUpControl.OrderType orderType;
    public GameObject MeiZiUp;
    public GameObject doRBtn;
    public GameObject doAdvBtn;
    public GameObject advancedText;
    public GameObject upGradeText;
    public GameObject attackImg;
    public GameObject thirdImg;
    public Transform doMeiZiAdvTrans;
    public Transform doMeiZiRTrans;
    public Transform meiZiDescTrans;
    public GameObject mat1;
    public GameObject mat2;
    public GameObject mat3;
    /// <summary>
    /// Set in Awake, so the latest instance to wake is the one other scripts reach.
    /// </summary>
    public static MeiZiUpControl self;
    private UserProfileManager _UserProfileManager;
    public int[] commonLevels;
    public int[] bossLevels;
    public UIButton mat1Button;
    public UIButton mat2Button;
    public UIButton mat3Button;
    public GameObject showMatFromPanel;
    public GameObject[] arrLevelPicPS;
    public GameObject levelAll;
    public GameObject bossLevelAll;
    public UIButton matFromBtn;
    public Vector3 originalScale;
    public GameObject allTiShi;
    private Vector3 vt;
    public GameObject PsTag;
    /// <summary>
    /// Material id whose sources the pop-up shows, set by DoShow.
    /// </summary>
    private int BeClickMatId;
    private GameObject goPic;
    private GameObject LevelPic;
    /// <summary>
    /// Count of source slots filled in the pop-up. DoShow resets it to 0, ShowMatWhereFrom raises
    /// it before use, and ShowBossMatFrom reads it without raising it.
    /// </summary>
    private int judgeIndex;
    public Vector3 theScale;
    private int meiziId;
    /// <summary>
    /// adv1 to adv8 hold the eight StepUsed entries. Judge passes adv(k+1) to getAdvData for order
    /// k, so adv1 prices the rank-up out of order 0.
    /// </summary>
    private string adv1;
    private string adv2;
    private string adv3;
    private string adv4;
    private string adv5;
    private string adv6;
    private string adv7;
    private string adv8;
    public GameObject doMeiZiAdv;
    public SpriteText beforeOrderLabel;
    public GameObject goBeforeOrder;
    public SpriteText afterOrderLabel;
    public GameObject goAfterOrder;
    public SpriteText afterMaxGradeLabel;
    public SpriteText advSkillNameLabel;
    public SpriteText advSkillDetailsLabel;
    public GameObject sureAdv;
    public GameObject cancelAdv;
    private bool startMove;
    public GameObject doMeiZiR;
    public SpriteText beforeGradeLabel;
    public SpriteText afterGradeLabel;
    public SpriteText beforeBloodLabel;
    public SpriteText afterBloodLabel;
    public SpriteText beforeAttackLabel;
    public SpriteText afterAttackLabel;
    public GameObject sureR;
    public GameObject cancelR;
    /// <summary>
    /// Range array picked by Judge for the current order and handed to GetRange.
    /// </summary>
    private int[] matArr;
    /// <summary>
    /// advCostCoin, advMatId and advMatCount are the rank-up price parsed by getAdvData: coins, one
    /// material id and its count.
    /// </summary>
    private int advCostCoin;
    private int advMatId;
    private int advMatCount;
    /// <summary>
    /// Grade cap of the current order, read from matArr[1] in GetRange.
    /// </summary>
    private int maxGrade;
    private int baseWhiteOneMater;
    private int baseWhiteTwoMater;
    private int baseWhiteThirdMater;
    private int amendWhiteOneMater;
    private int amendWhiteTwoMater;
    private int amendWhiteThirdMater;
    private int baseGreenOneMater;
    private int baseGreenTwoMater;
    private int baseGreenThirdMater;
    private int amendGreenOneMater;
    private int amendGreenTwoMater;
    private int amendGreenThirdMater;
    private int baseBlueOneMater;
    private int baseBlueTwoMater;
    private int baseBlueThirdMater;
    private int amendBlueOneMater;
    private int amendBlueTwoMater;
    private int amendBlueThirdMater;
    /// <summary>
    /// Three material ids per tier. ReadValue copies them into matOneId, matTwoId and matThirdId
    /// for the tier of the current order.
    /// </summary>
    public int[] whiteMatArr;
    public int[] greenMatArr;
    public int[] blueMatArr;
    /// <summary>
    /// Material ids of the three slots. GetRange overwrites matOneId with advMatId on a rank-up
    /// step, so the "Mater1" slot in DoShow then opens the rank-up material.
    /// </summary>
    private int matOneId;
    private int matTwoId;
    private int matThirdId;
    /// <summary>
    /// Required counts per slot from CostMater. GetRange skips any slot whose count is not above
    /// zero.
    /// </summary>
    private int matOneNum;
    private int matTwoNum;
    private int matThirdNum;
    /// <summary>
    /// True when the next step is a level-up. GetRange sets it, and at grade 60 GetRange returns
    /// early and leaves it unchanged.
    /// </summary>
    private bool isDoR = true;
    /// <summary>
    /// World positions of tip texts text1 to text4. Because RememberTipPositions writes one entry
    /// per child of AllTiShiText, that object is expected to hold at most four children, named
    /// text1 to text4.
    /// </summary>
    private Vector3[] vArr = new Vector3[4];
    private float delay = 0.1f;
    /// <summary>
    /// time is the length of every slide animation, and gap is the local x offset the panels slide
    /// by.
    /// </summary>
    private float time = 0.6f;
    private iTween.EaseType type = iTween.EaseType.linear;
    private int gap = 180;

    /// <summary>
    /// Sets self here rather than in Start, so other scripts' Start methods can already reach it.
    /// </summary>
    private void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Caches the singletons and their tables and requires a scene object named "UserProfile".
    /// originalScale is captured before any DoShow animation, so HideShowFrom can restore the panel
    /// to its authored size. Tip positions are also stored while the tips are still untouched.
    /// </summary>
    private void Start()
    {
        meiziData = GetMeiziData._instance;
        m_hasMeiZiDateTabel = meiziData.m_hasMeiZiDateTabel;
        materialControl = MaterialControl.instance;
        materialDic = materialControl.m_hasMaterialTable;
        _UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
        mat1Button.SetValueChangedDelegate(ShowMatFrom);
        mat2Button.SetValueChangedDelegate(ShowMatFrom);
        mat3Button.SetValueChangedDelegate(ShowMatFrom);
        matFromBtn.SetValueChangedDelegate(HideShowFrom);
        originalScale = showMatFromPanel.transform.localScale;
        RememberTipPositions();
    }

    /// <summary>
    /// Tip labels live under PsTag/AllTiShiText inside the source panel, and each one is named
    /// "text" plus a 1-based index.
    /// </summary>
    private Transform GetTipTexts()
    {
        return showMatFromPanel.transform.FindChild("PsTag").FindChild("AllTiShiText");
    }

    /// <summary>
    /// Click handler shared by the three material slot buttons. Passing isOutside false makes
    /// DoShow work out the slot from the clicked button's hierarchy.
    /// </summary>
    public void ShowMatFrom(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
        DoShow(obj, false, 0);
    }

    /// <summary>
    /// Runs once from Start, and DoShow later copies these positions back before each showing.
    /// </summary>
    private void RememberTipPositions()
    {
        Transform tips = GetTipTexts();
        for (int i = 1; i <= tips.childCount; i++)
        {
            vArr[i - 1] = tips.FindChild("text" + i).position;
        }
    }

    /// <summary>
    /// Opens the source pop-up for one material. It clears earlier tips and pictures, picks the
    /// material id, fills slots with common levels and then boss levels, and scales the panel in.
    /// When isOutside is true, obj is ignored and matId is used directly. Otherwise the name of the
    /// button's grandparent decides: "Mater1" gives matOneId, "Mater2" gives matTwoId, and any
    /// other name gives matThirdId.
    /// </summary>
    public void DoShow(IUIObject obj, bool isOutside = false, int matId = 0)
    {
        // Tip texts may have been shifted by an earlier showing of "IsBigBossPicToRight", so they
        // are reset to the positions stored in RememberTipPositions.
        Transform tips = GetTipTexts();
        for (int i = 1; i <= vArr.Length; i++)
        {
            tips.FindChild("text" + i).position = vArr[i - 1];
        }
        for (int i = 0; i < allTiShi.transform.childCount; i++)
        {
            allTiShi.transform.GetChild(i).gameObject.SetActive(false);
        }
        showMatFromPanel.SetActive(true);
        ClearPic();
        // Restarting at 0 makes the first common level use slot index 0 and tip "text1".
        judgeIndex = 0;
        if (!isOutside)
        {
            string slotName = obj.transform.parent.parent.name;
            if (slotName == "Mater1")
            {
                BeClickMatId = matOneId;
            }
            else if (slotName == "Mater2")
            {
                BeClickMatId = matTwoId;
            }
            else
            {
                BeClickMatId = matThirdId;
            }
        }
        else
        {
            BeClickMatId = matId;
        }
        // Common levels come first, so boss entries go into the slot after the last common one.
        GetCommonLevelId(BeClickMatId);
        GetBossId(BeClickMatId);
        // Scales to 0.006 on x and y and keeps the current z.
        AnimationController.instance.DoScale(showMatFromPanel, new Vector3(0.006f, 0.006f, showMatFromPanel.transform.localScale.z), 0.6f, 0f, null, iTween.EaseType.easeOutBackBig, true);
        matFromBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Scales the panel down and, when the animation ends, hides it, restores originalScale so the
    /// next DoShow starts from the same size, hides every level picture and moves PsTag back to the
    /// x of ChangePosition(0).
    /// </summary>
    public void HideShowFrom(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
        AnimationController.instance.DoScaleTo(showMatFromPanel, new Vector3(0.002f, 0.002f, showMatFromPanel.transform.localScale.z), 0.5f, 0f,
            new AnimationController.DelgateM(() =>
            {
                showMatFromPanel.SetActive(false);
                showMatFromPanel.transform.localScale = originalScale;
                matFromBtn.gameObject.SetActive(false);
                ClearPic();
                PsTag.transform.localPosition = new Vector3(0f, -2.9f, 0f);
            }), iTween.EaseType.easeInBackBig, true);
    }

    /// <summary>
    /// CommonLevelId is a ";"-separated list of level object names. An empty string shows nothing.
    /// For "A;B", level A goes to slot 0 with tip text1 and level B to slot 1 with tip text2, which
    /// leaves judgeIndex at 2.
    /// </summary>
    public void GetCommonLevelId(int matID)
    {
        string levelIds = UserFile.Instance.ReadString(matID.ToString(), "CommonLevelId", UserFile.Instance.m_hasGoodsDicContent);
        if (levelIds != string.Empty)
        {
            string[] parts = levelIds.Split(';');
            for (int i = 0; i < parts.Length; i++)
            {
                ShowMatWhereFrom(parts[i], i);
            }
        }
    }

    /// <summary>
    /// One boss id is looked up in both the Easy and Hard groups. Both calls use the same
    /// judgeIndex, because ShowBossMatFrom does not advance it.
    /// </summary>
    public void GetBossId(int matID)
    {
        string bossLevelId = UserFile.Instance.ReadString(matID.ToString(), "BossLevelId", UserFile.Instance.m_hasGoodsDicContent);
        ShowBossMatFrom("Easy", bossLevelId);
        ShowBossMatFrom("Hard", bossLevelId);
    }

    /// <summary>
    /// Finds every boss picture in the group whose "ID" label text equals the id. It hides that
    /// label, moves the picture onto slot judgeIndex, sets its scale, and puts it and the named
    /// children on the "Top" layer. The tip text(judgeIndex+1) is labelled with the boss mode and
    /// difficulty.
    /// </summary>
    public void ShowBossMatFrom(string easyOrHard, string bossLevelIdStr)
    {
        Transform levels = bossLevelAll.transform.FindChild(easyOrHard);
        int topLayer = LayerMask.NameToLayer("Top");
        for (int i = 0; i < levels.childCount; i++)
        {
            Transform level = levels.GetChild(i);
            if (level.FindChild("ID").GetComponent<SpriteText>().Text == bossLevelIdStr)
            {
                level.FindChild("ID").gameObject.SetActive(false);
                GameObject pic = level.gameObject;
                pic.SetActive(true);
                // Local position 0 here places the picture exactly on the slot.
                pic.transform.parent = arrLevelPicPS[judgeIndex].transform;
                pic.transform.localScale = new Vector3(36f, 36f, 7f);
                pic.transform.localPosition = new Vector3(0f, 0f, 0f);
                Transform tipText = GetTipTexts().FindChild("text" + (judgeIndex + 1));
                tipText.gameObject.SetActive(true);
                pic.layer = topLayer;
                pic.transform.FindChild("BG").FindChild("BG").gameObject.layer = topLayer;
                pic.transform.FindChild("Avatar").localPosition = new Vector3(0f, -0.21f, 0.07f);
                pic.transform.FindChild("BG").FindChild("BG").localPosition = new Vector3(0f, 0f, 2f);
                pic.transform.FindChild("Desc").FindChild("Name").gameObject.layer = topLayer;
                for (int c = 0; c < pic.transform.childCount; c++)
                {
                    pic.transform.GetChild(c).gameObject.layer = topLayer;
                }
                if (easyOrHard == "Hard")
                {
                    tipText.GetComponent<SpriteText>().Text = "BOSS模式.困難";
                    // Assigning Transform.parent keeps the world position, so the picture stays
                    // over the slot while it returns to its group, where ClearPic can later find
                    // it.
                    pic.transform.parent = levels;
                }
                else
                {
                    tipText.GetComponent<SpriteText>().Text = "BOSS模式.簡單";
                    pic.transform.parent = levels;
                }
                // Passing judgeIndex + 1 counts the boss entry in the centring. For example, two
                // common levels plus a boss gives ChangePosition(3).
                ChangePosition(judgeIndex + 1);
            }
        }
    }

    /// <summary>
    /// Searches World1 to World8 in order for a child named levelId and stops at the first match. A
    /// world without it makes FindChild return null, and the following .gameObject throws, which
    /// the catch turns into a move to the next world. The found picture goes to slot index, is
    /// layered on "Top" and sized by its tag, and its tip shows the level number.
    /// </summary>
    public void ShowMatWhereFrom(string levelId, int index = 0)
    {
        int world = 0;
        for (int i = 1; i < 9; i++)
        {
            try
            {
                goPic = levelAll.transform.FindChild("World" + i).FindChild(levelId).gameObject;
                world = i;
            }
            catch
            {
                continue;
            }
            if (goPic != null)
            {
                break;
            }
        }
        // Raised before use, so the tip name is 1-based while the slot index is 0-based. With
        // GetCommonLevelId's i starting at 0, tip text(index+1) matches slot index.
        judgeIndex++;
        Transform worldTrans = levelAll.transform.FindChild("World" + world);
        int topLayer = LayerMask.NameToLayer("Top");
        // The world parent is activated because ClearPic left it inactive, and the picture would
        // not show otherwise.
        worldTrans.gameObject.SetActive(true);
        goPic.SetActive(true);
        goPic.transform.parent = arrLevelPicPS[index].transform;
        goPic.transform.localPosition = new Vector3(0f, 0f, 4.9f);
        goPic.layer = topLayer;
        goPic.transform.Find("LevelTextBG").FindChild("Text").gameObject.layer = topLayer;
        for (int i = 0; i < goPic.transform.childCount; i++)
        {
            goPic.transform.GetChild(i).gameObject.layer = topLayer;
        }
        Transform tipText = GetTipTexts().FindChild("text" + judgeIndex);
        // Pictures tagged as big boss use scale 61 instead of 90. The "ToRight" variant moves its
        // tip 35 world units to the right, and the next DoShow undoes this from vArr.
        if (goPic.tag == "IsBigBossPic" || goPic.tag == "IsBigBossPicToRight")
        {
            goPic.transform.localScale = new Vector3(61f, 61f, 7f);
            goPic.transform.localPosition = new Vector3(0f, 0f, 4.9f);
            if (goPic.tag == "IsBigBossPicToRight")
            {
                vt = tipText.position;
                tipText.position = new Vector3(vt.x + 35f, vt.y, vt.z);
            }
        }
        else
        {
            goPic.transform.localScale = new Vector3(90f, 90f, 7f);
        }
        tipText.gameObject.SetActive(true);
        string levelText = goPic.transform.FindChild("LevelTextBG").FindChild("Text").GetComponent<TextMesh>().text;
        // The label wraps the level's own TextMesh number, so "3" is shown inside "第…關".
        tipText.GetComponent<SpriteText>().Text = "第" + levelText + "關";
        // Reparenting keeps the world position, so the picture stays on the slot while it returns
        // to its world, where ClearPic finds it.
        goPic.transform.parent = worldTrans;
        ChangePosition(judgeIndex);
    }

    /// <summary>
    /// Hides every world group with all its level pictures, and every Easy and Hard boss picture.
    /// World1 to World8 and both boss groups must exist, or FindChild returns null and the loops
    /// throw.
    /// </summary>
    public void ClearPic()
    {
        for (int i = 1; i < 9; i++)
        {
            Transform world = levelAll.transform.FindChild("World" + i);
            world.gameObject.SetActive(false);
            for (int j = 0; j < world.childCount; j++)
            {
                world.GetChild(j).gameObject.SetActive(false);
            }
        }
        Transform hard = bossLevelAll.transform.FindChild("Hard");
        for (int i = 0; i < hard.childCount; i++)
        {
            hard.GetChild(i).gameObject.SetActive(false);
        }
        Transform easy = bossLevelAll.transform.FindChild("Easy");
        for (int i = 0; i < easy.childCount; i++)
        {
            easy.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the row of tips so the shown entries sit centred. For example, 1 entry moves it to x
    /// 287.85, 2 entries to 174.4 and 3 entries to 93.6, while 0 or 4 entries use 0. Any other
    /// count leaves PsTag where it is.
    /// </summary>
    public void ChangePosition(int count)
    {
        switch (count)
        {
            case 0:
                PsTag.transform.localPosition = new Vector3(0f, -2.9f, 0f);
                break;
            case 1:
                PsTag.transform.localPosition = new Vector3(287.85f, -2.9f, 0f);
                break;
            case 2:
                PsTag.transform.localPosition = new Vector3(174.4f, -2.9f, 0f);
                break;
            case 3:
                PsTag.transform.localPosition = new Vector3(93.6f, -2.9f, 0f);
                break;
            case 4:
                PsTag.transform.localPosition = new Vector3(0f, -2.9f, 0f);
                break;
        }
    }

    /// <summary>
    /// Back works in two levels. If a confirm panel for a rank-up or level-up is open, only that
    /// panel closes. Otherwise the whole upgrade screen closes and the chooser shows again. Both
    /// ways refresh the chooser's data.
    /// </summary>
    public void ReturnBtnClick()
    {
        if (doMeiZiAdv.activeInHierarchy || doMeiZiR.activeInHierarchy)
        {
            doMeiZiAdv.SetActive(false);
            sureAdv.SetActive(false);
            cancelAdv.SetActive(false);
            doMeiZiR.SetActive(false);
            sureR.SetActive(false);
            cancelR.SetActive(false);
        }
        else
        {
            MeiZiUp.SetActive(false);
            doRBtn.SetActive(false);
            doAdvBtn.SetActive(false);
            meiziChoose.SetActive(true);
        }
        ChooseControl.ins.ShowMeiziData();
    }

    /// <summary>
    /// Entry point for the upgrade screen. All three slots are hidden first because GetRange
    /// re-enables only the ones it fills. The button choice from isDoR repeats what GetRange set.
    /// At grade 60, GetRange returns early, so the block after it hides the buttons, slots and
    /// texts.
    /// </summary>
    public void ShowMeiZiUp()
    {
        mat1.SetActive(false);
        mat2.SetActive(false);
        mat3.SetActive(false);
        // Needs a scene object named "MeiZiChooseControl" with a ChooseControl component, and the
        // id it gives becomes meiziId for the whole chain.
        meiziId = GameObject.Find("MeiZiChooseControl").GetComponent<ChooseControl>().beClickId;
        GetData(meiziId);
        ReadAdv();
        Judge(grade, order);
        ReadValue(meiziId);
        ShowDate();
        GetRange(matArr, grade, orderType);
        MeiZiUp.SetActive(true);
        if (isDoR)
        {
            doRBtn.SetActive(true);
            doAdvBtn.SetActive(false);
        }
        else
        {
            doRBtn.SetActive(false);
            doAdvBtn.SetActive(true);
        }
        if (grade == 60)
        {
            mat1.SetActive(false);
            mat2.SetActive(false);
            mat3.SetActive(false);
            doRBtn.SetActive(false);
            doAdvBtn.SetActive(false);
            upGradeText.SetActive(false);
            advancedText.SetActive(false);
        }
        ShowMeiZiAndShadow(meiziId);
    }

    /// <summary>
    /// The same Icon texture from "MatTexture/" goes on both the figure and its shadow. The Dub
    /// entry names a texture under "Images/" for cvName.
    /// </summary>
    public void ShowMeiZiAndShadow(int id)
    {
        string icon = UserFile.Instance.ReadString(id.ToString(), "Icon", UserFile.Instance.m_hasRoleDicContent);
        meizi.renderer.material.mainTexture = (Texture)Resources.Load("MatTexture/" + icon);
        shadow.renderer.material.mainTexture = (Texture)Resources.Load("MatTexture/" + icon);
        string dub = UserFile.Instance.ReadString(id.ToString(), "Dub", UserFile.Instance.m_hasRoleDicContent);
        cvName.renderer.material.mainTexture = (Texture)Resources.Load("Images/" + dub);
    }

    /// <summary>
    /// Skill name and description both come from the skill table, keyed by the skill id.
    /// </summary>
    private static void ReadSkill(string skillId, out string skillName, out string skillIntroduce)
    {
        skillName = UserFile.Instance.ReadString(skillId, "SkillName", UserFile.Instance.m_hasSkillDicContent);
        skillIntroduce = UserFile.Instance.ReadString(skillId, "Description", UserFile.Instance.m_hasSkillDicContent);
    }

    /// <summary>
    /// Loads the display state for one character. The record splits on the apostrophe, so
    /// "12'1'300'45" gives grade 12, order 1, blood 300 and attack 45. Order 0 uses SkillB, orders
    /// 1 to 4 use SkillC, and higher orders use SkillD. The SkillC and SkillD branches read meiziId
    /// instead of id, so meiziId must already be set. ShowMeiZiUp and ChangeMeiZiData both set it
    /// first.
    /// </summary>
    public void GetData(int id)
    {
        meiziData = GetMeiziData._instance;
        m_hasMeiZiDateTabel = meiziData.m_hasMeiZiDateTabel;
        attackImg.SetActive(true);
        name = UserFile.Instance.ReadString(id.ToString(), "Name", UserFile.Instance.m_hasRoleDicContent);
        Introduce = UserFile.Instance.ReadString(id.ToString(), "Introduce", UserFile.Instance.m_hasRoleDicContent);
        // A missing id throws KeyNotFoundException, and a part that is not a number makes
        // int.Parse throw FormatException.
        string[] values = m_hasMeiZiDateTabel[id.ToString()].Split('\'');
        grade = int.Parse(values[0]);
        order = int.Parse(values[1]);
        blood = int.Parse(values[2]);
        attack = int.Parse(values[3]);
        // Attack 0 hides the attack icon, and DoMeiZiR_Complete does the same with thirdImg.
        if (attack == 0)
        {
            attackImg.SetActive(false);
        }
        // First use creates the PlayerPrefs "coin" key with 0, so later GetInt calls read a stored
        // value.
        if (!PlayerPrefs.HasKey("coin"))
        {
            PlayerPrefs.SetInt("coin", 0);
            coin = 0;
        }
        else
        {
            coin = PlayerPrefs.GetInt("coin");
        }
        if (0 < order && order <= 4)
        {
            string skillId = UserFile.Instance.ReadString(meiziId.ToString(), "SkillC", UserFile.Instance.m_hasRoleDicContent);
            ReadSkill(skillId, out UniqueSkillName, out UniqueSkillIntroduce);
        }
        else if (order > 4)
        {
            string skillId = UserFile.Instance.ReadString(meiziId.ToString(), "SkillD", UserFile.Instance.m_hasRoleDicContent);
            ReadSkill(skillId, out UniqueSkillName, out UniqueSkillIntroduce);
        }
        else
        {
            string skillId = UserFile.Instance.ReadString(id.ToString(), "SkillB", UserFile.Instance.m_hasRoleDicContent);
            ReadSkill(skillId, out UniqueSkillName, out UniqueSkillIntroduce);
        }
    }

    /// <summary>
    /// StepUsed must hold at least eight ";"-separated entries, or the indexing throws
    /// IndexOutOfRangeException. Each entry is parsed later by getAdvData, not here.
    /// </summary>
    public void ReadAdv()
    {
        string[] steps = UserFile.Instance.ReadString(meiziId.ToString(), "StepUsed", UserFile.Instance.m_hasRoleDicContent).Split(';');
        adv1 = steps[0];
        adv2 = steps[1];
        adv3 = steps[2];
        adv4 = steps[3];
        adv5 = steps[4];
        adv6 = steps[5];
        adv7 = steps[6];
        adv8 = steps[7];
    }

    /// <summary>
    /// Shows the grade over its cap, which is 20 + 5 × order. For example, order 3 at grade 30
    /// shows "LV.30/35", and an order above 8 leaves the label unchanged. The badge is hidden at
    /// order 0. Orders 1 to 4 show it green with order − 1, orders 5 and up show it blue with order
    /// − 5, and the number is hidden at 1 and at 5. So order 3 shows green "2" and order 7 shows
    /// blue "2".
    /// </summary>
    public void ShowDate()
    {
        switch (order)
        {
            case 0:
                gradeLabel.Text = "LV." + grade.ToString() + "/20";
                break;
            case 1:
                gradeLabel.Text = "LV." + grade.ToString() + "/25";
                break;
            case 2:
                gradeLabel.Text = "LV." + grade.ToString() + "/30";
                break;
            case 3:
                gradeLabel.Text = "LV." + grade.ToString() + "/35";
                break;
            case 4:
                gradeLabel.Text = "LV." + grade.ToString() + "/40";
                break;
            case 5:
                gradeLabel.Text = "LV." + grade.ToString() + "/45";
                break;
            case 6:
                gradeLabel.Text = "LV." + grade.ToString() + "/50";
                break;
            case 7:
                gradeLabel.Text = "LV." + grade.ToString() + "/55";
                break;
            case 8:
                gradeLabel.Text = "LV." + grade.ToString() + "/60";
                break;
        }
        if (order == 0)
        {
            allOrder.SetActive(false);
        }
        else if (order > 0 && order <= 4)
        {
            orderLabel.gameObject.SetActive(true);
            allOrder.SetActive(true);
            if (order == 1)
            {
                orderLabel.gameObject.SetActive(false);
            }
            else
            {
                orderLabel.Text = (order - 1).ToString();
            }
            allOrder.renderer.material.mainTexture = (Texture)Resources.Load("MatTexture/Green");
        }
        else
        {
            orderLabel.gameObject.SetActive(true);
            orderLabel.Text = (order - 5).ToString();
            allOrder.SetActive(true);
            allOrder.renderer.material.mainTexture = (Texture)Resources.Load("MatTexture/Blue");
            if (order == 5)
            {
                orderLabel.gameObject.SetActive(false);
            }
            else
            {
                orderLabel.Text = (order - 5).ToString();
            }
        }
        bloodLabel.Text = blood.ToString();
        attackLabel.Text = attack.ToString();
        nameLabel.Text = name;
        UniqueSkillNameLabel.Text = UniqueSkillName;
        UniqueSkillIntroduceLabel.Text = UniqueSkillIntroduce;
        IntroduceLabel.Text = Introduce;
    }

    /// <summary>
    /// Opens the rank-up confirm panel. The description and the panel are both placed gap units to
    /// the right of fixed base positions, and the description then slides by gap. Only when that
    /// slide ends does DoMeiZiAdv_OnComplete fill the panel and start its slide.
    /// </summary>
    public void DoMeiZiAdv()
    {
        meiZiDescTrans.localPosition = new Vector3(1.95f, 1.71f, -1.15f) + new Vector3(gap, 0f, 0f);
        doMeiZiAdvTrans.localPosition = new Vector3(33.77f, -8.8f, -29.99f) + new Vector3(gap, 0f, 0f);
        doMeiZiAdv.SetActive(true);
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        Vector3 descPos = meiZiDescTrans.localPosition;
        AnimationController.instance.DoTranslate(meiZiDescTrans.gameObject, new Vector3(descPos.x - gap, descPos.y, descPos.z), time, 0f,
            new AnimationController.DelgateM(DoMeiZiAdv_OnComplete), iTween.EaseType.easeInBack, false);
    }

    /// <summary>
    /// The label is switched on or off with the icon, so a level with no number shows only the
    /// coloured icon.
    /// </summary>
    private void SetOrderIcon(GameObject icon, SpriteText label, bool showLabel, string texture)
    {
        icon.SetActive(true);
        label.gameObject.SetActive(showLabel);
        icon.renderer.material.mainTexture = (Texture)Resources.Load(texture);
    }

    /// <summary>
    /// Fills the before and after badges for a rank-up from the current order. Order 0 goes from
    /// white to green with no numbers, order 1 to green "1", orders 2 and 3 from green order − 1 to
    /// green order, and order 4 from green "3" to blue. Order 5 goes to blue "1", and order 6 and
    /// up from blue order − 5 to blue order − 4, so order 6 shows blue "1" to blue "2". The skill
    /// key picks SkillC for orders 0 to 3 and SkillD otherwise, which is the skill GetData chooses
    /// for order + 1.
    /// </summary>
    private void DoMeiZiAdv_OnComplete()
    {
        if (order == 0)
        {
            SetOrderIcon(goBeforeOrder, beforeOrderLabel, false, "MatTexture/White");
            SetOrderIcon(goAfterOrder, afterOrderLabel, false, "MatTexture/Green");
        }
        else if (order == 1)
        {
            SetOrderIcon(goBeforeOrder, beforeOrderLabel, false, "MatTexture/Green");
            SetOrderIcon(goAfterOrder, afterOrderLabel, true, "MatTexture/Green");
            afterOrderLabel.Text = order.ToString();
        }
        else if (order > 1 && order < 4)
        {
            SetOrderIcon(goBeforeOrder, beforeOrderLabel, true, "MatTexture/Green");
            beforeOrderLabel.Text = (order - 1).ToString();
            SetOrderIcon(goAfterOrder, afterOrderLabel, true, "MatTexture/Green");
            afterOrderLabel.Text = order.ToString();
        }
        else if (order == 4)
        {
            SetOrderIcon(goBeforeOrder, beforeOrderLabel, true, "MatTexture/Green");
            beforeOrderLabel.Text = (order - 1).ToString();
            SetOrderIcon(goAfterOrder, afterOrderLabel, false, "MatTexture/Blue");
        }
        else if (order == 5)
        {
            SetOrderIcon(goBeforeOrder, beforeOrderLabel, false, "MatTexture/Blue");
            beforeOrderLabel.Text = (order - 1).ToString();
            SetOrderIcon(goAfterOrder, afterOrderLabel, true, "MatTexture/Blue");
            afterOrderLabel.Text = (order - 4).ToString();
        }
        else
        {
            SetOrderIcon(goBeforeOrder, beforeOrderLabel, true, "MatTexture/Blue");
            beforeOrderLabel.Text = (order - 5).ToString();
            SetOrderIcon(goAfterOrder, afterOrderLabel, true, "MatTexture/Blue");
            afterOrderLabel.Text = (order - 4).ToString();
        }
        // The new cap is shown as the current range's maxGrade + 5, matching the 5-step caps in
        // ShowDate.
        afterMaxGradeLabel.Text = (maxGrade + 5).ToString();
        string skillKey = (order >= 0 && order <= 3) ? "SkillC" : "SkillD";
        string skillId = UserFile.Instance.ReadString(meiziId.ToString(), skillKey, UserFile.Instance.m_hasRoleDicContent);
        advSkillNameLabel.Text = UserFile.Instance.ReadString(skillId, "SkillName", UserFile.Instance.m_hasSkillDicContent);
        advSkillDetailsLabel.Text = UserFile.Instance.ReadString(skillId, "Description", UserFile.Instance.m_hasSkillDicContent);
        sureAdv.SetActive(true);
        cancelAdv.SetActive(true);
        doMeiZiAdvTrans.localPosition -= new Vector3(gap, 0f, 0f);
        Vector3 advPos = doMeiZiAdvTrans.localPosition;
        AnimationController.instance.DoTranslate(doMeiZiAdvTrans.gameObject, new Vector3(advPos.x + gap, advPos.y, advPos.z), time, 0f, null, iTween.EaseType.easeOutBack, false);
    }

    /// <summary>
    /// Same coin read as in GetData, repeated before each purchase so a value changed elsewhere
    /// since loading is used.
    /// </summary>
    private void ReadCoin()
    {
        if (!PlayerPrefs.HasKey("coin"))
        {
            PlayerPrefs.SetInt("coin", 0);
            coin = 0;
        }
        else
        {
            coin = PlayerPrefs.GetInt("coin");
        }
    }

    /// <summary>
    /// Confirms a rank-up. Order 8 stops here. The material check runs before the coin check, so a
    /// shortage of both reports only materials. On success, materials are deducted and saved, coins
    /// are deducted and stored, and the record is rewritten with order + 1 at the same grade, with
    /// blood and attack recomputed for that grade. ChangeMeiZiData then reloads ranges and costs
    /// for the new order.
    /// </summary>
    public void SureDoAdv()
    {
        if (order == 8)
        {
            print("已经达到最高阶，无法再升阶了哦！");
            return;
        }
        ReadCoin();
        // advMatId must be a key of materialDic, or the lookup throws before any check runs.
        int owned = materialDic[advMatId.ToString()];
        if (owned < advMatCount)
        {
            LoadResourceController.ShowShortOfMaterials();
            return;
        }
        if (advCostCoin > coin)
        {
            LoadResourceController.ShowShortOfCoins(null);
        }
        else
        {
            // The success message's button later calls CloseAdv to slide the panel away.
            LoadResourceController.ShowAdvancedSuccessMessage(new LoadResourceController.BtnClickEvent(p => CloseAdv()), null, false);
            PlayAudio(meiziId);
            AudioManager.Instance.Play(Resources.Load("Music/sound_lev_1") as AudioClip);
            materialDic[advMatId.ToString()] -= advMatCount;
            materialControl.SaveData();
            coin -= advCostCoin;
            PlayerPrefs.SetInt("coin", coin);
            ChangeMeiZiData(grade.ToString(), (order + 1).ToString(),
                LaterBlood(grade, baseBlood, amendBlood).ToString(),
                LaterAttack(grade, baseAttack, amendAttack).ToString());
            ChooseControl.ins.ShowMeiziData();
        }
    }

    /// <summary>
    /// Shared closing animation. The confirm panel is offset by +gap and animated back by gap after
    /// panelDelay, then panelDone runs. The description is offset by −gap and animated after
    /// descDelay, and its end hides globalMask. Callers show globalMask first, so input stays
    /// blocked until the description finishes.
    /// </summary>
    private void SlideBack(Transform panel, float panelDelay, AnimationController.DelgateM panelDone, float descDelay)
    {
        panel.localPosition += new Vector3(gap, 0f, 0f);
        Vector3 panelPos = panel.localPosition;
        AnimationController.instance.DoTranslate(panel.gameObject, new Vector3(panelPos.x - gap, panelPos.y, panelPos.z), time, panelDelay,
            panelDone, iTween.EaseType.easeInBack, true);
        meiZiDescTrans.localPosition -= new Vector3(gap, 0f, 0f);
        Vector3 descPos = meiZiDescTrans.localPosition;
        AnimationController.instance.DoTranslate(meiZiDescTrans.gameObject, new Vector3(descPos.x + gap, descPos.y, descPos.z), time, descDelay,
            new AnimationController.DelgateM(() => CutControl.instance.globalMask.SetActive(false)), iTween.EaseType.easeOutBack, true);
    }

    /// <summary>
    /// Called from the rank-up success message. The longer delays (0.3 and 0.9) than HideAdv's
    /// leave time for the message before the panels move.
    /// </summary>
    public void CloseAdv()
    {
        CutControl.instance.globalMask.SetActive(true);
        // After a rank-up the rank-up panel and its buttons are hidden, as HideAdv does.
        SlideBack(doMeiZiAdvTrans, 0.3f, new AnimationController.DelgateM(HideAdv_OnComplete), 0.9f);
        UpgradeSuccess.HideUpgrade();
    }

    /// <summary>
    /// UpgradeAudioId is a ";"-separated list of voice ids. The integer Random.Range excludes its
    /// upper bound, so "3;7;9" picks index 0, 1 or 2 with equal chance.
    /// </summary>
    public void PlayAudio(int theId)
    {
        string[] audioIds = UserFile.Instance.ReadString(theId.ToString(), "UpgradeAudioId", UserFile.Instance.m_hasRoleDicContent).Split(';');
        int pick = Random.Range(0, audioIds.Length);
        music.Play(int.Parse(audioIds[pick]), false, 1f);
    }

    /// <summary>
    /// Cancel path for the rank-up panel. It uses no panel delay and a 0.3 s description delay, so
    /// the panel moves at once.
    /// </summary>
    public void HideAdv()
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        CutControl.instance.globalMask.SetActive(true);
        SlideBack(doMeiZiAdvTrans, 0f, new AnimationController.DelgateM(HideAdv_OnComplete), 0.3f);
    }

    /// <summary>
    /// Runs at the end of the panel slide, so the panel and its buttons stay visible while they
    /// move.
    /// </summary>
    public void HideAdv_OnComplete()
    {
        doMeiZiAdv.SetActive(false);
        sureAdv.SetActive(false);
        cancelAdv.SetActive(false);
    }

    /// <summary>
    /// Level-up counterpart of DoMeiZiAdv. It places the description and panel gap units to the
    /// right of the same base positions, and DoMeiZiR_Complete fills the panel once the description
    /// slide ends.
    /// </summary>
    public void DoMeiZiR()
    {
        meiZiDescTrans.localPosition = new Vector3(1.95f, 1.71f, -1.15f) + new Vector3(gap, 0f, 0f);
        doMeiZiRTrans.localPosition = new Vector3(33.77f, -8.8f, -29.99f) + new Vector3(gap, 0f, 0f);
        Vector3 descPos = meiZiDescTrans.localPosition;
        AnimationController.instance.DoTranslate(meiZiDescTrans.gameObject, new Vector3(descPos.x - gap, descPos.y, descPos.z), time, 0f,
            new AnimationController.DelgateM(DoMeiZiR_Complete), iTween.EaseType.easeInBack, false);
    }

    /// <summary>
    /// Fills the level-up preview with the values one grade higher. For example, with baseBlood
    /// 100, amendBlood 12 and grade 5, the after-blood is LaterBlood(6, 100, 12) = 100 + 12 × 5 =
    /// 160.
    /// </summary>
    public void DoMeiZiR_Complete()
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        thirdImg.SetActive(true);
        beforeGradeLabel.Text = grade.ToString();
        beforeBloodLabel.Text = blood.ToString();
        beforeAttackLabel.Text = attack.ToString();
        afterGradeLabel.Text = (grade + 1).ToString();
        afterBloodLabel.Text = LaterBlood(grade + 1, baseBlood, amendBlood).ToString();
        afterAttackLabel.Text = LaterAttack(grade + 1, baseAttack, amendAttack).ToString();
        doMeiZiR.SetActive(true);
        sureR.SetActive(true);
        cancelR.SetActive(true);
        if (attack == 0)
        {
            thirdImg.SetActive(false);
        }
        // Pulls the panel back by gap before animating it by gap, the same pattern
        // DoMeiZiAdv_OnComplete uses.
        doMeiZiRTrans.localPosition -= new Vector3(gap, 0f, 0f);
        Vector3 panelPos = doMeiZiRTrans.localPosition;
        AnimationController.instance.DoTranslate(doMeiZiRTrans.gameObject, new Vector3(panelPos.x + gap, panelPos.y, panelPos.z), time, 0f, null, iTween.EaseType.easeOutBack, false);
    }

    /// <summary>
    /// Cancel path for the level-up panel, with the description following 0.6 s later.
    /// </summary>
    public void HideDoMeiZiR()
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        CutControl.instance.globalMask.SetActive(true);
        SlideBack(doMeiZiRTrans, 0f, new AnimationController.DelgateM(HideDoMeiZiR_OnComplete), 0.6f);
    }

    private void HideDoMeiZiR_OnComplete()
    {
        doMeiZiR.SetActive(false);
        sureR.SetActive(false);
        cancelR.SetActive(false);
    }

    /// <summary>
    /// Confirms a level-up. While the profile's game level is 7 and the guide is on step 6, the
    /// grade rises by one with no cap, cost or material check. Otherwise grade 60 stops here. Then
    /// all three slots are checked against owned counts, then coins. On success, every slot is
    /// deducted (a count may be 0) and saved, coins are stored, and the record is rewritten with
    /// grade + 1 at the same order.
    /// </summary>
    public void Sure()
    {
        if (_UserProfileManager.getGameLevel() == 7 && GuideInstance.Instance.GetGuideStep() == 6)
        {
            ChangeMeiZiData((grade + 1).ToString(), order.ToString(),
                LaterBlood(grade + 1, baseBlood, amendBlood).ToString(),
                LaterAttack(grade + 1, baseAttack, amendAttack).ToString());
            PlayAudio(meiziId);
            LoadResourceController.ShowUpGradeSuccessMessage(new LoadResourceController.BtnClickEvent(p => StartCoroutine(WaitHide())), null, false);
            AudioManager.Instance.Play(Resources.Load("Music/sound_lev_1") as AudioClip);
            ChooseControl.ins.ShowMeiziData();
            return;
        }
        if (grade == 60)
        {
            print("已经是最高等级了，无法再升级哦！");
            return;
        }
        ReadCoin();
        // Each slot id must be in materialDic, even when its required count is 0, or the lookup
        // throws.
        int ownedOne = materialDic[matOneId.ToString()];
        int ownedTwo = materialDic[matTwoId.ToString()];
        int ownedThird = materialDic[matThirdId.ToString()];
        if (matOneNum > ownedOne || matTwoNum > ownedTwo || matThirdNum > ownedThird)
        {
            LoadResourceController.ShowShortOfMaterials();
        }
        else if (rCoin > coin)
        {
            LoadResourceController.ShowShortOfCoins(null);
        }
        else
        {
            LoadResourceController.ShowUpGradeSuccessMessage(new LoadResourceController.BtnClickEvent(p => StartCoroutine(WaitHide())), null, false);
            PlayAudio(meiziId);
            AudioManager.Instance.Play(Resources.Load("Music/sound_lev_1") as AudioClip);
            materialDic[matOneId.ToString()] -= matOneNum;
            materialDic[matTwoId.ToString()] -= matTwoNum;
            materialDic[matThirdId.ToString()] -= matThirdNum;
            materialControl.SaveData();
            coin -= rCoin;
            PlayerPrefs.SetInt("coin", coin);
            ChangeMeiZiData((grade + 1).ToString(), order.ToString(),
                LaterBlood(grade + 1, baseBlood, amendBlood).ToString(),
                LaterAttack(grade + 1, baseAttack, amendAttack).ToString());
            ChooseControl.ins.ShowMeiziData();
        }
    }

    /// <summary>
    /// Started from the level-up success message. It runs the same closing slide as CloseUp, then
    /// waits 3 seconds with nothing after the wait.
    /// </summary>
    private IEnumerator WaitHide()
    {
        CutControl.instance.globalMask.SetActive(true);
        SlideBack(doMeiZiRTrans, 0.3f, new AnimationController.DelgateM(HideDoMeiZiR_OnComplete), 0.9f);
        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Same slide as WaitHide without the wait, for callers that close the level-up panel directly.
    /// </summary>
    public void CloseUp()
    {
        CutControl.instance.globalMask.SetActive(true);
        SlideBack(doMeiZiRTrans, 0.3f, new AnimationController.DelgateM(HideDoMeiZiR_OnComplete), 0.9f);
    }

    /// <summary>
    /// The parameters are strings and hide the fields of the same names, so int.Parse(grade) reads
    /// the new value, not the old field. The new record is written and saved first, and the load
    /// chain then rereads it. The slots are hidden before GetRange so a level-up that needed three
    /// materials leaves no stale slot when the next step needs fewer.
    /// </summary>
    public void ChangeMeiZiData(string grade, string order, string blood, string attack)
    {
        m_hasMeiZiDateTabel[meiziId.ToString()] = grade + "'" + order + "'" + blood + "'" + attack;
        meiziData.SaveData();
        GetData(meiziId);
        ReadAdv();
        Judge(int.Parse(grade), int.Parse(order));
        ReadValue(meiziId);
        ShowDate();
        mat1.SetActive(false);
        mat2.SetActive(false);
        mat3.SetActive(false);
        GetRange(matArr, int.Parse(grade), orderType);
        if (int.Parse(grade) == 60)
        {
            doRBtn.SetActive(false);
            doAdvBtn.SetActive(false);
            mat1.SetActive(false);
            mat2.SetActive(false);
            mat3.SetActive(false);
            upGradeText.SetActive(false);
            advancedText.SetActive(false);
        }
    }

    /// <summary>
    /// Maps order 0 to 8 onto orderType, the range array and the matching StepUsed entry. Order 8
    /// reads no entry, so the rank-up price from the last parse stays. An order outside 0 to 8
    /// changes nothing, and matArr keeps its earlier value.
    /// </summary>
    public void Judge(int grade, int order)
    {
        if (order == 0)
        {
            orderType = MeiZiUpControl.OrderType.White;
            matArr = whiteArr;
            getAdvData(adv1);
        }
        else if (order == 1)
        {
            orderType = MeiZiUpControl.OrderType.Green;
            matArr = greenArr;
            getAdvData(adv2);
        }
        else if (order == 2)
        {
            orderType = MeiZiUpControl.OrderType.GreenOne;
            matArr = greenOneArr;
            getAdvData(adv3);
        }
        else if (order == 3)
        {
            orderType = MeiZiUpControl.OrderType.GreenTwo;
            matArr = greenTwoArr;
            getAdvData(adv4);
        }
        else if (order == 4)
        {
            orderType = MeiZiUpControl.OrderType.GreenThird;
            matArr = greenThirdArr;
            getAdvData(adv5);
        }
        else if (order == 5)
        {
            orderType = MeiZiUpControl.OrderType.Blue;
            matArr = blueArr;
            getAdvData(adv6);
        }
        else if (order == 6)
        {
            orderType = MeiZiUpControl.OrderType.BlueOne;
            matArr = blueOneArr;
            getAdvData(adv7);
        }
        else if (order == 7)
        {
            orderType = MeiZiUpControl.OrderType.BlueTwo;
            matArr = blueTwoArr;
            getAdvData(adv8);
        }
        else if (order == 8)
        {
            orderType = MeiZiUpControl.OrderType.BlueThird;
            matArr = blueThirdArr;
        }
    }

    /// <summary>
    /// Parses one StepUsed entry, "coin'matId'count". For example, "500'1002'3" gives a price of
    /// 500 coins plus 3 of material 1002. Fewer than three parts throws IndexOutOfRangeException.
    /// </summary>
    public void getAdvData(string strData)
    {
        string[] values = strData.Split('\'');
        advCostCoin = int.Parse(values[0]);
        advMatId = int.Parse(values[1]);
        advMatCount = int.Parse(values[2]);
    }

    /// <summary>
    /// When grade equals maxGrade, the next step is a rank-up: one slot shows advMatId with
    /// advMatCount, and the rank-up button and text replace the level-up ones. Otherwise the step
    /// is a level-up priced by CostCoin, with one slot per material whose count is positive. For
    /// example, grade 20 with matArr[1] 20 gives a rank-up, and grade 19 gives a level-up.
    /// </summary>
    public void GetRange(int[] rangeArr, int grade, MeiZiUpControl.OrderType type)
    {
        // maxGrade is read before the grade 60 check, so DoMeiZiAdv_OnComplete can still show
        // maxGrade + 5 as the new cap.
        maxGrade = rangeArr[1];
        if (grade == 60)
        {
            return;
        }
        if (grade == maxGrade)
        {
            isDoR = false;
            advCoin = advCostCoin;
            advCostLabel.Text = advCoin.ToString();
            AddMat(advMatId, advMatCount, 1);
            matOneId = advMatId;
            doRBtn.SetActive(false);
            doAdvBtn.SetActive(true);
            upGradeText.SetActive(false);
            advancedText.SetActive(true);
        }
        else
        {
            isDoR = true;
            rCoin = CostCoin(grade, baseCoin, amendCoin);
            rCostLabel.Text = rCoin.ToString();
            doRBtn.SetActive(true);
            doAdvBtn.SetActive(false);
            if (matOneNum > 0)
            {
                AddMat(matOneId, matOneNum, 1);
            }
            if (matTwoNum > 0)
            {
                AddMat(matTwoId, matTwoNum, 2);
            }
            if (matThirdNum > 0)
            {
                AddMat(matThirdId, matThirdNum, 3);
            }
            upGradeText.SetActive(true);
            advancedText.SetActive(false);
        }
    }

    /// <summary>
    /// Index 1 fills mat1, index 2 fills mat2, and any other index fills mat3. The icon comes from
    /// the goods entry's IconName, and its Rank sets a white, green or blue background, while any
    /// other rank leaves the background unchanged. The count turns red when the owned amount is
    /// below it, so needing 5 while owning 3 shows a red 5.
    /// </summary>
    public void AddMat(int id, int count, int index)
    {
        GameObject slot;
        if (index == 1)
        {
            mat1.SetActive(true);
            slot = mat1;
        }
        else if (index == 2)
        {
            mat2.SetActive(true);
            slot = mat2;
        }
        else
        {
            mat3.SetActive(true);
            slot = mat3;
        }
        string iconName = UserFile.Instance.ReadString(id.ToString(), "IconName", UserFile.Instance.m_hasGoodsDicContent);
        GameObject icon = slot.transform.Find("mater").Find("ico").gameObject;
        icon.renderer.material.mainTexture = (Texture)Resources.Load("MatTexture/" + iconName);
        EnumController.MaterialRank rank = (EnumController.MaterialRank)int.Parse(UserFile.Instance.ReadString(id.ToString(), "Rank", UserFile.Instance.m_hasGoodsDicContent));
        if (rank == EnumController.MaterialRank.White)
        {
            slot.transform.Find("Bg").renderer.material.mainTexture = Resources.Load("MatTexture/matWhite") as Texture;
        }
        else if (rank == EnumController.MaterialRank.Green)
        {
            slot.transform.Find("Bg").renderer.material.mainTexture = Resources.Load("MatTexture/matGreen") as Texture;
        }
        else if (rank == EnumController.MaterialRank.Blue)
        {
            slot.transform.Find("Bg").renderer.material.mainTexture = Resources.Load("MatTexture/matBlue") as Texture;
        }
        int owned = materialDic[id.ToString()];
        SpriteText numLabel = slot.transform.Find("mater").Find("numBg").Find("num").GetComponent<SpriteText>();
        numLabel.Text = count.ToString();
        numLabel.Color = owned >= count ? Color.white : Color.red;
    }

    /// <summary>
    /// Linear in grade and equal to the base at grade 1. For example, base 100 and amend 12 at
    /// grade 10 give 100 + 12 × 9 = 208.
    /// </summary>
    public static int LaterBlood(int grade, int baseBlood, int amendBlood)
    {
        return baseBlood + amendBlood * (grade - 1);
    }

    /// <summary>
    /// Same shape as LaterBlood, using the attack pair.
    /// </summary>
    public static int LaterAttack(int grade, int baseAttack, int amendAttack)
    {
        return baseAttack + amendAttack * (grade - 1);
    }

    /// <summary>
    /// Same shape again. Base 50 and amend 10 at grade 4 cost 50 + 10 × 3 = 80.
    /// </summary>
    public static int CostCoin(int grade, int baseCoin, int amendCoin)
    {
        return baseCoin + amendCoin * (grade - 1);
    }

    /// <summary>
    /// Type "w" counts grades from 1, "g" from 4 and "b" from 7. The product is integer and is then
    /// divided by 8f. Results below 0 become 0, and fractions round half up. For example, base 2,
    /// amend 3, grade 10, "g" gives 2 + 18 / 8 = 4.25, which rounds to 4. At grade 3, "b" gives 2 −
    /// 12 / 8 = 0.5, which rounds to 1.
    /// </summary>
    public static int CostMater(int grade, int baseMater, int amendMater, string type)
    {
        float cost;
        if (type == "w")
        {
            cost = baseMater + amendMater * (grade - 1) / 8f;
        }
        else if (type == "g")
        {
            cost = baseMater + amendMater * (grade - 4) / 8f;
        }
        else
        {
            cost = baseMater + amendMater * (grade - 7) / 8f;
        }
        if (cost < 0f)
        {
            return 0;
        }
        // The cast truncates, and since the value is not negative here, that equals floor.
        int whole = (int)cost;
        if (cost - whole >= 0.5)
        {
            return whole + 1;
        }
        return whole;
    }

    /// <summary>
    /// Reads the six stat and coin pairs, then the three material bases and amends for the tier of
    /// orderType. That tier is white, the four green orders, or any other order as blue. It also
    /// sets the slot ids from that tier's array. Counts use the grade field, so Judge and GetData
    /// must run first. Slot one always uses offset "w", slot two "g" and slot three "b", whatever
    /// the tier.
    /// </summary>
    public void ReadValue(int id)
    {
        string key = id.ToString();
        baseBlood = int.Parse(UserFile.Instance.ReadString(key, "BloodBase", UserFile.Instance.m_hasRoleDicContent));
        amendBlood = int.Parse(UserFile.Instance.ReadString(key, "BloodCorrect", UserFile.Instance.m_hasRoleDicContent));
        baseAttack = int.Parse(UserFile.Instance.ReadString(key, "AttackBase", UserFile.Instance.m_hasRoleDicContent));
        amendAttack = int.Parse(UserFile.Instance.ReadString(key, "AttackCorrect", UserFile.Instance.m_hasRoleDicContent));
        baseCoin = int.Parse(UserFile.Instance.ReadString(key, "UpgradeUseMoneyBase", UserFile.Instance.m_hasRoleDicContent));
        amendCoin = int.Parse(UserFile.Instance.ReadString(key, "UpgradeUseMoneyCorrect", UserFile.Instance.m_hasRoleDicContent));
        if (orderType == MeiZiUpControl.OrderType.White)
        {
            // Both the base and correct entries must hold at least three ";"-separated numbers, or
            // the indexing or parsing throws.
            string[] bases = UserFile.Instance.ReadString(key, "WhiteUpUseMatBase", UserFile.Instance.m_hasRoleDicContent).Split(';');
            baseWhiteOneMater = int.Parse(bases[0]);
            matOneId = whiteMatArr[0];
            baseWhiteTwoMater = int.Parse(bases[1]);
            matTwoId = whiteMatArr[1];
            baseWhiteThirdMater = int.Parse(bases[2]);
            matThirdId = whiteMatArr[2];
            string[] amends = UserFile.Instance.ReadString(key, "WhiteUpUseMatCorrect", UserFile.Instance.m_hasRoleDicContent).Split(';');
            amendWhiteOneMater = int.Parse(amends[0]);
            amendWhiteTwoMater = int.Parse(amends[1]);
            amendWhiteThirdMater = int.Parse(amends[2]);
            matOneNum = CostMater(grade, baseWhiteOneMater, amendWhiteOneMater, "w");
            matTwoNum = CostMater(grade, baseWhiteTwoMater, amendWhiteTwoMater, "g");
            matThirdNum = CostMater(grade, baseWhiteThirdMater, amendWhiteThirdMater, "b");
        }
        else if (orderType == MeiZiUpControl.OrderType.Green || orderType == MeiZiUpControl.OrderType.GreenOne
            || orderType == MeiZiUpControl.OrderType.GreenTwo || orderType == MeiZiUpControl.OrderType.GreenThird)
        {
            string[] bases = UserFile.Instance.ReadString(key, "GreenUpUseMatBase", UserFile.Instance.m_hasRoleDicContent).Split(';');
            baseGreenOneMater = int.Parse(bases[0]);
            matOneId = greenMatArr[0];
            baseGreenTwoMater = int.Parse(bases[1]);
            matTwoId = greenMatArr[1];
            baseGreenThirdMater = int.Parse(bases[2]);
            matThirdId = greenMatArr[2];
            string[] amends = UserFile.Instance.ReadString(key, "GreenUpUseMatCorrect", UserFile.Instance.m_hasRoleDicContent).Split(';');
            amendGreenOneMater = int.Parse(amends[0]);
            amendGreenTwoMater = int.Parse(amends[1]);
            amendGreenThirdMater = int.Parse(amends[2]);
            matOneNum = CostMater(grade, baseGreenOneMater, amendGreenOneMater, "w");
            matTwoNum = CostMater(grade, baseGreenTwoMater, amendGreenTwoMater, "g");
            matThirdNum = CostMater(grade, baseGreenThirdMater, amendGreenThirdMater, "b");
        }
        else
        {
            string[] bases = UserFile.Instance.ReadString(key, "BlueUpUseMatBase", UserFile.Instance.m_hasRoleDicContent).Split(';');
            baseBlueOneMater = int.Parse(bases[0]);
            matOneId = blueMatArr[0];
            baseBlueTwoMater = int.Parse(bases[1]);
            matTwoId = blueMatArr[1];
            baseBlueThirdMater = int.Parse(bases[2]);
            matThirdId = blueMatArr[2];
            string[] amends = UserFile.Instance.ReadString(key, "BlueUpUseMatCorrect", UserFile.Instance.m_hasRoleDicContent).Split(';');
            amendBlueOneMater = int.Parse(amends[0]);
            amendBlueTwoMater = int.Parse(amends[1]);
            amendBlueThirdMater = int.Parse(amends[2]);
            matOneNum = CostMater(grade, baseBlueOneMater, amendBlueOneMater, "w");
            matTwoNum = CostMater(grade, baseBlueTwoMater, amendBlueTwoMater, "g");
            matThirdNum = CostMater(grade, baseBlueThirdMater, amendBlueThirdMater, "b");
        }
    }

    /// <summary>
    /// Values equal the order number stored in the record, which is how Judge maps them: 0 is
    /// White, 1 to 4 are the green steps and 5 to 8 the blue steps.
    /// </summary>
    public enum OrderType
    {
        White = 0,
        Green = 1,
        GreenOne = 2,
        GreenTwo = 3,
        GreenThird = 4,
        Blue = 5,
        BlueOne = 6,
        BlueTwo = 7,
        BlueThird = 8,
    }
}
