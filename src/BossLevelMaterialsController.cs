/*
 * Fills and drives the boss-level detail panel. SelectController calls ShowBossLevelPanel with the
 * clicked level button, whose Data holds the boss level ID. From that ID the panel reads the boss
 * text, powers and icon from UserFile's boss table, shows either a coin reward or one slot per
 * configured material, and refreshes the remaining chance count. bossLevelID, IdStr and
 * materialIDList are stored by ShowBossLevelPanel and read later by the start-fight handler, so
 * the panel must be filled before that button is used. Starting a fight spends power and one
 * chance, then loads the "Loading" scene either at once or after a random squad member's entry
 * audio.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using EnumController;
using UsePowerNS;
using ConfigData;
/*
 * 组件描述：Boss关底部材料显示控件
 * */
public class BossLevelMaterialsController : MonoBehaviour
{
    public UIButton bossIcon;
    public SpriteText bossName;
    public SpriteText bossMsg;
    public GameObject vipDes;
    public SpriteText enemyStrengthValue;
    public SpriteText needStrength;
    public SpriteText chance;
    public GameObject easyMaterial;
    public GameObject hardMaterial;
    public UIButton returnBtn;
    public GameObject bossLevel;
    public GameObject bossLevelMaterial;
    public UIButton startFightBtn;
    public SpriteText roleStrengthValue;
    public GameObject coin;
    public GameObject largeCoin;

    /// <summary>
    /// Tint that SetBtnDisable applies to the start button when InitialChance finds zero chances
    /// left.
    /// </summary>
    private Color gray = new Color(0x83 / 255f, 0x83 / 255f, 0x83 / 255f, 255f);
    private string icon;
    private string IdStr;
    private int bossLevelID;
    /// <summary>
    /// Reads and saves the remaining fight chances per boss level; it is created in Awake, so it
    /// exists before Start and before the first InitialChance call.
    /// </summary>
    private RefreshChances chanceInstance;
    private ArrayList selectedArmyArray;
    private UserProfileManager _UserProfileManager;
    private ArrayList list;
    public MusicPlayer music;
    public GameObject fightBackground;
    /// <summary>
    /// Cleared by PlayAudio when no entry audio could be picked or played; OnStartFightBtnClick
    /// uses it to choose between a delayed and an immediate scene load.
    /// </summary>
    private bool haveMeiZi = true;

    /// <summary>
    /// Material IDs of the boss shown last, in config order; the start-fight handler checks each
    /// one against the material upper limit.
    /// </summary>
    private List<string> materialIDList = new List<string>();

    void Awake()
    {
        chanceInstance = new RefreshChances();
    }

    void OnEnable()
    {
        // Both coin icons are hidden on every enable; ShowBossLevelPanel then turns on the one
        // that matches the boss.
        coin.SetActive(false);
        largeCoin.SetActive(false);

    }

    void Start()
    {
        returnBtn.SetValueChangedDelegate(OnReturnBtnClick);
        startFightBtn.SetValueChangedDelegate(OnStartFightBtnClick);

        // Decided once at Start: the VIP description is shown only to users who are not VIP.
        vipDes.SetActive(!UserProfileManager.M_bIsVip);
    }

    /// <summary>
    /// Collects every non-empty "id" from the selected army, picks one at random and plays that
    /// role's EnterLevelAudioId once at full volume. Any failure along the way lands in the catch
    /// and clears haveMeiZi: an empty list (Range(0, 0) returns 0 and indexing the empty list
    /// throws), a non-numeric ID or a non-numeric audio ID.
    /// </summary>
    public void PlayAudio()
    {
        _UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
        selectedArmyArray = _UserProfileManager.getSelectedArmy();
        list = new ArrayList();
        for (int i = 0; i < selectedArmyArray.Count; i++)
        {
            Dictionary<string, string> army = (Dictionary<string, string>)selectedArmyArray[i];
            if (army["id"] != string.Empty)
                list.Add((army["id"]));
        }
        try
        {
            // The integer Random.Range excludes its upper bound, so with three IDs rand is 0, 1 or
            // 2.
            int rand = UnityEngine.Random.Range(0, list.Count);
            int roleId = int.Parse(list[rand].ToString());

            int audioId = int.Parse(UserFile.Instance.ReadString(roleId.ToString(), "EnterLevelAudioId", UserFile.Instance.m_hasRoleDicContent));
            music.Play(audioId, false, 1f);
        }
        catch
        {
            haveMeiZi=false;
        }
    }

    public void ShowBossLevelPanel(IUIObject obj)
    {
        // Data is the ID text that SelectController.Initial put on the level button; int.Parse
        // throws if that text is not a number.
        bossLevelID = int.Parse(((IEZDragDrop)obj).Data.ToString());
        IdStr = bossLevelID.ToString();
        icon = UserFile.Instance.ReadString(IdStr, "BossPic", UserFile.Instance.m_hasBossDicContent);
        bossIcon.renderer.material.mainTexture = Resources.Load<Texture2D>("Images/" + icon);
        // SetScaleAndPos throws for any ID outside its eight cases, so for such an ID none of the
        // panel fields below are filled.
        SetScaleAndPos(bossLevelID);

        bossName.Text = UserFile.Instance.ReadString(IdStr, "BossName", UserFile.Instance.m_hasBossDicContent);
        bossMsg.Text = UserFile.Instance.ReadString(IdStr, "BossMsg", UserFile.Instance.m_hasBossDicContent);
        enemyStrengthValue.Text = UserFile.Instance.ReadString(IdStr, "CombatPower", UserFile.Instance.m_hasBossDicContent);
        needStrength.Text = UserFile.Instance.ReadString(IdStr, "UsePower", UserFile.Instance.m_hasBossDicContent);
        int roleStrength = UserFile.Instance.ComBat();
        roleStrengthValue.Text = roleStrength.ToString();
        // Compares against the enemy combat power just written to the label. The player's strength
        // shows red only when it is lower: 900 against 1000 is red, 1000 against 1000 is white.
        if (roleStrength < int.Parse(enemyStrengthValue.Text))
            roleStrengthValue.Color = Color.red;
        else
            roleStrengthValue.Color = Color.white;
        InitialChance();

        // Reward views are reset before one is chosen; largeCoin is not reset here and relies on
        // OnEnable having hidden it.
        coin.gameObject.SetActive(false);
        easyMaterial.SetActive(false);
        hardMaterial.SetActive(false);

        // Cleared so that the start handler checks only this boss's materials.
        materialIDList.Clear();

        // A coin boss shows one coin icon by size; an ID that is in BossIDForCoin but in neither
        // size list shows no reward at all.
        if (ConfigDataID.BossIDForCoin.Contains(bossLevelID))
        {
            if (ConfigDataID.BossIDForCoinSmaller.Contains(bossLevelID))
            {
                coin.gameObject.SetActive(true);
            }
            else if (ConfigDataID.BossIDForCoinLarge.Contains(bossLevelID))
            {
                largeCoin.gameObject.SetActive(true);
            }
        }
        else
        {
            string materials = string.Empty;
            GameObject materialPanel;
            // A non-coin boss must be in one of the two material lists. Upgrade bosses read
            // LevelMaterial into the easy panel, advanced bosses read StepMaterial into the hard
            // panel, and any other ID throws.
            if (ConfigDataID.BossIDForUpGradeMaterial.Contains(bossLevelID))
            {
                materialPanel = easyMaterial;
                easyMaterial.SetActive(true);
                materials = UserFile.Instance.ReadString(IdStr, "LevelMaterial", UserFile.Instance.m_hasBossDicContent);
            }
            else if (ConfigDataID.BossIDForAdvancedMaterial.Contains(bossLevelID))
            {
                materialPanel = hardMaterial;
                hardMaterial.SetActive(true);
                materials = UserFile.Instance.ReadString(IdStr, "StepMaterial", UserFile.Instance.m_hasBossDicContent);
            }
            else { throw new Exception("升级/进阶素材不存在！--配置文件"); }

            if (!string.IsNullOrEmpty(materials))
            {
                // Entries may be split by either the ASCII or the full-width semicolon; the empty
                // entries a trailing or doubled separator yields are dropped.
                string[] rewardMat = materials.Split(new char[] { ';', '；', }, StringSplitOptions.RemoveEmptyEntries);
                // Entry i fills child i of the panel, so the panel needs at least as many children
                // as there are entries or GetChild throws; children past the entry count keep
                // their earlier content.
                for (int i = 0; i < rewardMat.Length; i++)
                {
                    // Only the text before the first apostrophe is the material ID: an entry A'B
                    // yields A, and an entry with no apostrophe is used whole.
                    string matID = rewardMat[i].Split('\'')[0];
                    materialIDList.Add(matID);
                    Transform slot = materialPanel.transform.GetChild(i);
                    UIButton btn = slot.GetComponent<UIButton>();
                    SpriteText txt = slot.FindChild("Text").GetComponent<SpriteText>();

                    // This local icon shadows the field, so the field still holds the boss picture
                    // name.
                    string icon = UserFile.Instance.ReadString(matID, "IconName", UserFile.Instance.m_hasGoodsDicContent);
                    btn.renderer.material.mainTexture = Resources.Load<Texture2D>("MatTexture/" + icon);

                    string name = UserFile.Instance.ReadString(matID, "Name", UserFile.Instance.m_hasGoodsDicContent);
                    txt.Text = name;

                    // The rank is read from the goods table as an int. Only White, Green and Blue
                    // set a background; any other rank leaves the background the slot already had.
                    MaterialRank rank = (MaterialRank)(int.Parse(UserFile.Instance.ReadString(matID, "Rank", UserFile.Instance.m_hasGoodsDicContent)));
                    if (rank == MaterialRank.White)
                    {
                        btn.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matWhite") as Texture;
                    }
                    else if (rank == MaterialRank.Green)
                    {
                        btn.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matGreen") as Texture;
                    }
                    else if (rank == MaterialRank.Blue)
                    {
                        btn.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matBlue") as Texture;
                    }
                }
            }
        }
    }

    void OnReturnBtnClick(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        // The panel swap is passed as the callback to CloseDoor instead of being done here
        // directly.
        DoorController.instance.CloseDoor(ReturnToBossLevel);
    }

    void ReturnToBossLevel()
    {
        bossLevel.SetActive(true);
        bossLevelMaterial.SetActive(false);
    }

    void OnStartFightBtnClick(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        // When no chances are left the click does nothing; InitialChance also disables the button
        // in that case.
        int curChance = chanceInstance.GetBossLevelChance(bossLevelID);
        if (curChance > 0)
        {
            int userPower = UserPower.GetUserPower();
            int enemyUsePower = int.Parse(needStrength.Text);
            // If power is short, a dialog is shown and neither power nor a chance is spent.
            if (userPower < enemyUsePower)
            {
                LoadResourceController.ShowIceCreamDialog();
                return;
            }

            // Only upgrade-material bosses are checked. If any listed material is over its upper
            // limit, the fight is refused before anything is spent.
            if (ConfigDataID.BossIDForUpGradeMaterial.Contains(bossLevelID))
            {
                foreach (string id in materialIDList)
                {
                    bool isOverUpperLimit = MaterialControl.instance.OverUpperLimitNumber(id); //检查材料是否超过上限

                    if (isOverUpperLimit)
                    {
                        LoadResourceController.ShowOverUpperLimitText();
                        return;
                    }
                }
            }

            // Power and one chance are spent only after every check has passed; for example, 5
            // chances are saved as 4. The button is then disabled even if chances remain, so it
            // cannot be pressed again while the scene loads.
            UserPower.SetUserPower(userPower - enemyUsePower);
            chanceInstance.SaveBossLevelChance(IdStr, curChance - 1);
            InitialChance();
            startFightBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);

            LoadingManager loadingManager = GameObject.Find("LvlManager").GetComponent<LoadingManager>();
            loadingManager.setSceneId("Mini_Game");
            fightBackground.SetActive(true);
            // PlayAudio has to run before the haveMeiZi test, because it is what clears the flag.
            PlayAudio();

            if (haveMeiZi)
            {
                // Waits MusicPlayer.shichang seconds; Invoke finds LoadNext by its string name, so
                // renaming that method breaks the delayed load.
                Invoke("LoadNext", MusicPlayer.shichang);
            }
            else
            {
                Application.LoadLevel("Loading");
            }
            UserProfileManager.SetLose(0);
        }
    }

    public void LoadNext()
    {
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Shows the chance count. Exactly "0" gives a red label and a gray, disabled start button; any
    /// other value gives a white label and an enabled button.
    /// </summary>
    public void InitialChance()
    {
        chance.Text = chanceInstance.GetBossLevelChance(bossLevelID).ToString();
        if (chance.Text == "0")
        {
            chance.Color = Color.red;
            SetBtnDisable(startFightBtn, gray, false);
        }
        else
        {
            chance.Color = Color.white;
            SetBtnDisable(startFightBtn, Color.white, true);
        }
    }

    void SetBtnDisable(UIButton btn, Color clr, bool active)
    {
        if (btn != null)
        {
            if (active)
            {
                btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
            else
            {
                btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
            // sharedMaterial is the material asset itself, so every renderer that uses it takes on
            // this tint, not only this button.
            btn.renderer.sharedMaterial.SetColor("_Color", clr);
        }
    }

    /// <summary>
    /// Each of the eight boss IDs gets its own icon position and scale; the negative x scale
    /// mirrors the icon horizontally. Any other ID throws.
    /// </summary>
    public void SetScaleAndPos(int bossID)
    {
        switch (bossID)
        {
            case 2002001:
                bossIcon.transform.localPosition = new Vector3(-0.0786f, -0.208f, 1f);
                bossIcon.transform.localScale = new Vector3(-1f, 1.2f, 1f);
                break;
            case 2002002:
                bossIcon.transform.localPosition = new Vector3(0.1336f, -0.158f, 1f);
                bossIcon.transform.localScale = new Vector3(-1f, 1.2f, 1f);
                break;
            case 2002003:
                bossIcon.transform.localPosition = new Vector3(-0.0574f, -0.0681f, 1f);
                bossIcon.transform.localScale = new Vector3(-1f, 1.2f, 1f);
                break;
            case 2002004:
                bossIcon.transform.localPosition = new Vector3(0.048f, -0.328f, 1f);
                bossIcon.transform.localScale = new Vector3(-1f, 1.1f, 1f);
                break;
            case 2002005:
                bossIcon.transform.localPosition = new Vector3(0.07f, -0.127f, 1f);
                bossIcon.transform.localScale = new Vector3(-1.1f, 1.1f, 1f);
                break;
            case 2002006:
                bossIcon.transform.localPosition = new Vector3(-0.269f, -0.268f, 1f);
                bossIcon.transform.localScale = new Vector3(-0.9f, 1.1f, 1f);
                break;
            case 2002007:
                bossIcon.transform.localPosition = new Vector3(-0.12f, -0.267f, 1f);
                bossIcon.transform.localScale = new Vector3(-1f, 1f, 1f);
                break;
            case 2002008:
                bossIcon.transform.localPosition = new Vector3(-0.0149f, -0.0681f, 1f);
                bossIcon.transform.localScale = new Vector3(-1.22f, 0.9f, 1f);
                break;
            default: throw new Exception("不存在改boss ID!");
        }


    }
}
