/*
 * Fills the battle preparation panel for the stage button that MapInit recorded as clicked. On
 * each enable it shows the player's combat power against the stage's, the stage's IceCream cost
 * and its reward material slots. It also records those material IDs in the static materialIDList,
 * which LevelControl.StartGame checks before a battle. The mop-up panel is hidden for the stage
 * whose number equals the profile's game level. Otherwise RefreshMopUp shows the remaining chances
 * and the coin cost, and picks the panel by the M_bIsVip flag. MopUp, bound to costButton, deducts
 * IceCream and coins in PlayerPrefs, uses up one chance and refreshes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitPreparation : MonoBehaviour
{
    const int ID=0;
    /// <summary>
    /// Set from MapInit.ReturnClickedButton on every enable. Its name is the stage ID, used as the
    /// UserFile key and parsed as an int.
    /// </summary>
    private Transform clickedButton;
    private UserProfileManager userProfile;
    public SpriteText playerAbility;
    public SpriteText enemyAbility;
    public SpriteText expend;
    public GameObject rewardItems;
    public GameObject mopUp;
    public GameObject mopUpIsVip;
    public GameObject mopUpNotVip;
    public UIButton costButton;
    public SpriteText mopUpIsVipText;
    public SpriteText mopUpNotVipText;
    public SpriteText costText;
    string rewardItemsArray;
    public GameObject mopUpAnimation;
    public GameObject mopCostCurrent;

    /// <summary>
    /// Static, so it outlives this component and is read by LevelControl.StartGame. It holds one ID
    /// per reward entry, in display order.
    /// </summary>
    public static List<string> materialIDList = new List<string>();

    void OnEnable()
    {
        // Cleared before InitInterface refills it, so IDs from a stage opened earlier never reach
        // the limit check in LevelControl.
        materialIDList.Clear();
        InitInterface();
    }

    private static bool init_b=false;
    /// <summary>
    /// 刷新界面信息
    /// </summary>
    private void InitInterface()
    {
        userProfile = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
        clickedButton = MapInit.ReturnClickedButton();
        // Binds the mop-up handler on every enable; the stage it acts on is the clickedButton read
        // just before.
        costButton.SetValueChangedDelegate(MopUp);
        // Stores the clicked name as the profile's game ID; MapInit.Awake later matches stage
        // names against getGameID to find the last played stage.
        userProfile.setGameID(clickedButton.transform.name);
        // Substring(5) drops the first five characters, so a name such as "2001003" gives "03",
        // which parses to 3. The name must be longer than five characters and numeric after them,
        // or this throws.
        if (int.Parse(clickedButton.transform.name.Substring(5)) == userProfile.getGameLevel())
        {
            mopUp.SetActive(false);
            mopUpIsVip.SetActive(false);
            mopUpNotVip.SetActive(false);
        }
        else
        {
            RefreshMopUp();
        }
        // The combat powers are stored as text here and compared as integers at the end of this
        // method.
        playerAbility.Text = UserFile.Instance.ComBat().ToString();
        enemyAbility.Text = UserFile.Instance.ReadString(clickedButton.transform.name, "combatpower", UserFile.Instance.m_hasNormalDicContent);
        expend.Text = UserFile.Instance.ReadString(clickedButton.transform.name, "usepower", UserFile.Instance.m_hasNormalDicContent);
        rewardItemsArray = UserFile.Instance.ReadString(clickedButton.transform.name, "material", UserFile.Instance.m_hasNormalDicContent);
        // Materials are separated by ';' and each entry's ID is the part before the first
        // apostrophe. Entry i fills child "Item(i+1)", so there must be at least as many Item
        // children as entries. Every slot is hidden first, so a slot the last stage filled and
        // this one does not stays hidden.
        foreach (Transform slot in rewardItems.transform)
        {
            slot.gameObject.SetActive(false);
        }
        // Splitting an empty material string still yields one empty entry, so Item1 would be shown
        // with an empty ID.
        string[] items = rewardItemsArray.Split(';');
        for (int i = 0;i < items.Length;i++)
        {
            // With no apostrophe in an entry, itemId[0] is the whole entry.
            string[] itemId = items[i].Split('\'');
            GameObject item = rewardItems.transform.FindChild("Item" + (i + 1)).gameObject;
            item.gameObject.SetActive(true);
            item.transform.FindChild("ItemIcon").GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("MatTexture/" + UserFile.Instance.ReadString(itemId[0], "IconName", UserFile.Instance.m_hasGoodsDicContent)) as Texture;
            materialIDList.Add(itemId[0]);
            // Only ranks "1", "2" and "3" change the background; any other rank leaves whatever
            // texture ItemBG already had.
            switch (UserFile.Instance.ReadString(itemId[0], "Rank", UserFile.Instance.m_hasGoodsDicContent))
            {
                case "1":
                    item.transform.FindChild("ItemBG").renderer.material.mainTexture = Resources.Load("MatTexture/matWhite") as Texture;
                    break;
                case "2":
                    item.transform.FindChild("ItemBG").renderer.material.mainTexture = Resources.Load("MatTexture/matGreen") as Texture;
                    break;
                case "3":
                    item.transform.FindChild("ItemBG").renderer.material.mainTexture = Resources.Load("MatTexture/matBlue") as Texture;
                    break;
                default:
                    break;
            }//添加材料边框
            item.transform.FindChild("ItemText").GetComponent<SpriteText>().Text = UserFile.Instance.ReadString(itemId[0], "Name", UserFile.Instance.m_hasGoodsDicContent);
        }
        // Both texts must parse as integers. Equal powers count as white, so red means strictly
        // weaker.
        if (int.Parse(playerAbility.Text) < int.Parse(enemyAbility.Text))
        {
            playerAbility.Color = Color.red;
            print("红色");
        }
        else
        {
            playerAbility.Color = Color.white;
            print("白色");
        }
    }
    /// <summary>
    /// 外部更改调用刷新界面的条件
    /// </summary>
    public static void OpenInitBool()
    {
        init_b = true;
    }
    /// <summary>
    /// 扫荡按钮
    /// </summary>
    private void MopUp(IUIObject obj)
    {
        RefreshChances chances = new RefreshChances();
        int mopUpTimes = chances.GetMopUpTimes(int.Parse(clickedButton.transform.name));
        if (mopUpTimes > 0)
        {
            // Example: IceCream 20 and an expend text of "6" leave 14, so the coin check runs
            // next.
            int iceCreamLeft = PlayerPrefs.GetInt("IceCream") - int.Parse(expend.text);
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
            if (iceCreamLeft >= 0)
            {
                int coinCount;
                // A cost text that is not an integer plays the failure sound and returns before
                // any balance changes.
                try
                {
                    coinCount = PlayerPrefs.GetInt("coin") - int.Parse(costText.text);

                }
                catch (System.Exception ex)
                {
                    print(ex);
                    AudioManager.Instance.Play(Resources.Load("Music/sound_pub_3") as AudioClip);
                    return;
                }

                if (coinCount >= 0)
                {
                    // Coins and IceCream are written together, only after both balances were found
                    // sufficient.
                    PlayerPrefs.SetInt("coin", coinCount);
                    PlayerPrefs.SetInt("IceCream", iceCreamLeft);
                    int timesLeft = mopUpTimes - 1;
                    chances.SaveNormalLevelChance(clickedButton.transform.name, timesLeft);
                    mopUpAnimation.SetActive(true);
                    // Refreshing after the save moves the cost text on to the next tier and
                    // updates the remaining-times labels.
                    RefreshMopUp();
                }
                else
                {
                    print("金币不足");
                    LoadResourceController.ShowShortOfCoins(null);
                }
            }
            else
            {
                print("体力不足");
                LoadResourceController.ShowIceCreamDialog();
            }
        }
        else
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_3") as AudioClip);
        }
    }
    /// <summary>
    /// 刷新扫荡
    /// </summary>
    private void RefreshMopUp()
    {
        // The else-if below tests the exact opposite, so exactly one branch runs.
        if (UserProfileManager.M_bIsVip != false)
        {
            print("计算扫荡消费");
            RefreshChances chances = new RefreshChances();
            int mopUpTimes = chances.GetMopUpTimes(int.Parse(clickedButton.transform.name));
            mopUpIsVipText.Text = mopUpTimes.ToString();
            mopUpNotVipText.Text = mopUpTimes.ToString();
            string costStr = UserFile.Instance.ReadString(clickedButton.transform.name, "CoinForMopUp", UserFile.Instance.m_hasNormalDicContent);
            string[] cost = costStr.Split(';');
            // For this branch the maximum is the number of cost tiers. With "10;20;30" and 3
            // chances left it shows cost[0] "10"; with 1 left it shows cost[2] "30".
            int maxTimes = cost.Length;
            print("max:" + maxTimes);
            print("time:" + mopUpTimes);
            if (mopUpTimes > 0)
            {
                costText.Text = cost[maxTimes - mopUpTimes];
                costButton.transform.renderer.material.color = new Color(1, 1, 1);
                // Only this branch recolours mopCostCurrent; the other branch leaves its colour as
                // it was.
                mopCostCurrent.GetComponent<SpriteText>().Color = new Color(1, 1, 1);
                foreach (Transform item in costButton.transform)
                {
                    item.renderer.material.color = new Color(1, 1, 1);
                }
            }
            else
            {
                costText.Text = cost[maxTimes - 1];
                costButton.transform.renderer.material.color = new Color(0.4f, 0.4f, 0.4f);
                mopCostCurrent.GetComponent<SpriteText>().Color = new Color(0.4f, 0.4f, 0.4f);
                foreach (Transform item in costButton.transform)
                {
                    item.renderer.material.color = new Color(0.4f, 0.4f, 0.4f);
                }
            }
            // Shows the mop-up group with the M_bIsVip panel active and the other panel hidden.
            mopUp.SetActive(true);
            mopUpIsVip.SetActive(true);
            mopUpNotVip.SetActive(false);
        }
        else if (UserProfileManager.M_bIsVip == false)
        {
            print("计算扫荡消费");
            RefreshChances chances = new RefreshChances();
            int mopUpTimes = chances.GetMopUpTimes(int.Parse(clickedButton.transform.name));
            mopUpIsVipText.Text = mopUpTimes.ToString();
            mopUpNotVipText.Text = mopUpTimes.ToString();
            string costStr = UserFile.Instance.ReadString(clickedButton.transform.name, "CoinForMopUp", UserFile.Instance.m_hasNormalDicContent);
            string[] cost = costStr.Split(';');
            // Non-premium players take their maximum from "MopUpTimes", which must not exceed the
            // number of cost entries or cost[maxTimes - mopUpTimes] runs past the array.
            int maxTimes = int.Parse(UserFile.Instance.ReadString(clickedButton.transform.name, "MopUpTimes", UserFile.Instance.m_hasNormalDicContent));
            print("max:" + maxTimes);
            print("time:" + mopUpTimes);
            if (mopUpTimes > 0)
            {
                // Example: MopUpTimes "2" with tiers "10;20;30" gives cost[0] with 2 chances left
                // and cost[1] with 1 left.
                costText.Text = cost[maxTimes - mopUpTimes];
                costButton.transform.renderer.material.color = new Color(1, 1, 1);
                foreach (Transform item in costButton.transform)
                {
                    item.renderer.material.color = new Color(1, 1, 1);
                }
            }
            else
            {
                costText.Text = cost[maxTimes - 1];
                costButton.transform.renderer.material.color = new Color(0.4f, 0.4f, 0.4f);
                foreach (Transform item in costButton.transform)
                {
                    item.renderer.material.color = new Color(0.4f, 0.4f, 0.4f);
                }
            }
            // Mirrors the other branch, with the non-premium panel shown instead.
            mopUp.SetActive(true);
            mopUpIsVip.SetActive(false);
            mopUpNotVip.SetActive(true);
        }
    }
}
