/*
 * Builds the world map of stages. Awake collects every stage under each world of father, skipping
 * those tagged NotLevel, and binds LevelClick to each stage's same-named button. It also stores
 * "topGameID" and remembers the top stage and the last played stage. Start then greys or unlocks
 * stages against the profile's game level and opens one world. After the door closes, a click
 * stores the button in the static clickedButton, which InitPreparation reads through
 * ReturnClickedButton, and switches to the preparation room.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapInit : MonoBehaviour
{
    private UserProfileManager userProfile;
    public GameObject selectLevel;                      //选择关卡
    public GameObject preparationRoom;                  //准备房间
    public Transform father;                            //获取一个世界的父级
    /// <summary>
    /// The order follows the worlds, then the children within each world. InitMap treats index i +
    /// 1 as the stage number, so the hierarchy order must match the stage sequence.
    /// </summary>
    private List<Transform> levelsList;                 //获取一个世界中除了传送门之外的关卡
    private int gameLevel;
    public SpriteText levelText;

    private Transform topGameObject;
    private Transform playedGameObject;

    /// <summary>
    /// Null until the first click completes; it is set only in the door callback.
    /// </summary>
    private static Transform clickedButton;             //保存被点击的关卡
    private IUIObject iUIObj;

    private void Awake()
    {
       

       


        userProfile = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
        string topID;
        // Example: game level 3 gives "2001003". A stage with that name must exist, since
        // ShowWorld uses topGameObject directly.
        topID = (2001000 + userProfile.getGameLevel()).ToString();
        PlayerPrefs.SetString("topGameID", topID);//保存最大关卡ID
        gameLevel = userProfile.getGameLevel();//获得用户数据文件中的最大关卡值
        levelsList = new List<Transform>();
        foreach (Transform world in father)
        {
            foreach (Transform level in world)
            {
                if (level.tag != "NotLevel")
                {
                    levelsList.Add(level);//将世界的所有关卡加入关卡列表
                    (level.Find(level.name).GetComponent<UIButton>()).SetValueChangedDelegate(LevelClick);
                    if (level.transform.name == topID)
                    {
                        topGameObject = level;
                    }
                    // Matches the game ID that InitPreparation stores when a stage is opened.
                    if (level.transform.name == userProfile.getGameID())
                    {
                        playedGameObject = level;
                    }
                }
            }
        }
    }


    void Start()
    {
        // InitMap runs first, so ShowWorld's recolouring of the top stage is the last one applied.
        InitMap();
        ShowWorld();
    }

    void Update()
    {
    }
    /// <summary>
    /// 点击进入关卡准备事件
    /// </summary>
    /// <param name="obj"></param>
    private void LevelClick(IUIObject obj)
    {
        // Kept in a field because the door callback takes no arguments.
        iUIObj = obj;          //点击对象
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        DoorController.instance.CloseDoor(OnComplete_LevelClick);              
    }

    private void OnComplete_LevelClick()
    {
        clickedButton = iUIObj.transform;
        selectLevel.SetActive(false);
        preparationRoom.SetActive(true);
    }

    /// <summary>
    /// 返回当前被点击的关卡
    /// </summary>
    /// <returns>返回当前被点击的关卡</returns>
    public static Transform ReturnClickedButton()
    {
        return clickedButton;
    }

    private void InitMap()
    {
        print("InitMap=" + userProfile.getGameLevel());
        print(gameLevel + "当前关卡");
        print("当前剧情进度:" + PlayerPrefs.GetString("PlotMsg"));
        for (int i = 0; i < levelsList.Count; i++)//这几个判断 表示没有剧情状态及关卡不等于最大关卡
        {
            // A missing PlotMsg key also yields an empty string here. Example: with PlotMsg set
            // and game level 3, stages 1 and 2 get the victory mark, stage 3 is playable without
            // it, and stage 4 onward is disabled, dimmed to 0.588 and tagged "WorldMap". With no
            // PlotMsg, every stage takes the first branch.
            if (PlayerPrefs.GetString("PlotMsg") == string.Empty || i + 1 < gameLevel)
            {
                levelsList[i].parent.transform.Find("BG").FindChild(levelsList[i].name + "Victory").gameObject.SetActive(true);
                levelsList[i].Find(levelsList[i].name).GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
                levelsList[i].Find(levelsList[i].name).transform.renderer.material.color = new Color(1, 1, 1);
                levelsList[i].Find(levelsList[i].name).transform.tag = "Untagged";
                levelsList[i].transform.FindChild("Chassis").renderer.material.color = new Color(1, 1, 1);//这三个判断为了区分已经攻打过的和没有攻打过的关卡
            }
            else if (i + 1 == gameLevel)
            {
                levelsList[i].parent.transform.Find("BG").FindChild(levelsList[i].name + "Victory").gameObject.SetActive(false);
                levelsList[i].Find(levelsList[i].name).GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
                levelsList[i].Find(levelsList[i].name).transform.tag = "Untagged";
                levelsList[i].Find(levelsList[i].name).transform.renderer.material.color = new Color(1, 1, 1);
                levelsList[i].transform.FindChild("Chassis").renderer.material.color = new Color(1, 1, 1);
            }
            else if (i + 1 > gameLevel)
            {
                levelsList[i].parent.transform.Find("BG").FindChild(levelsList[i].name + "Victory").gameObject.SetActive(false);
                levelsList[i].Find(levelsList[i].name).GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
                levelsList[i].Find(levelsList[i].name).transform.tag = "WorldMap";
                levelsList[i].Find(levelsList[i].name).transform.renderer.material.color = new Color(0.588f, 0.588f, 0.588f);
                levelsList[i].transform.FindChild("Chassis").renderer.material.color = new Color(0.588f, 0.588f, 0.588f);
            }
            else
            {
                Debug.LogError("状态异常");
            }
        }
    }
    private void ShowWorld()
    {
        // The last played stage's world is opened only when it is known and a "BattleType" key
        // exists. If its ID plus one equals the top ID, the top stage's world opens instead;
        // example: played "2001004" and top "2001005" open the top stage's world.
        if (playedGameObject != null && PlayerPrefs.HasKey("BattleType"))
        {
            if (((int.Parse(playedGameObject.name) + 1).ToString() != topGameObject.name))
            {
                playedGameObject.transform.parent.gameObject.SetActive(true);
                // The label is the world name without its first five characters; a world named
                // World2 would show "2".
                levelText.Text = playedGameObject.transform.parent.name.Substring(5);
            }
            else
            {
                topGameObject.transform.parent.gameObject.SetActive(true);
                levelText.Text = topGameObject.transform.parent.name.Substring(5);
            }
        }
        else
        {
            topGameObject.transform.parent.gameObject.SetActive(true);
            levelText.Text = topGameObject.transform.parent.name.Substring(5);
        }
        print(PlayerPrefs.GetString("PlotMsg"));
        // Unlike InitMap, this tests for the PlotMsg key itself, not an empty value.
        if (this.topGameObject.name == (2001000 + userProfile.getMaxLevel()).ToString() && !PlayerPrefs.HasKey("PlotMsg"))
        {
            topGameObject.FindChild("Victory").gameObject.SetActive(true);       //如果最大关卡的ID等于最大关卡时激活可以攻打
            topGameObject.renderer.material.color = new Color(1, 1, 1);          //解除灰度
            topGameObject.transform.FindChild("Chassis").renderer.material.color = new Color(1, 1, 1);//解除灰度           
        }
    }
}
