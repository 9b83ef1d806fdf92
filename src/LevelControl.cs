/*
 * Handles the preparation room's return and start actions. BackSelectLevel waits for the door
 * animation, then switches back to stage select and hides the reward slots. StartGame checks
 * IceCream against the displayed cost and refuses if any material in
 * InitPreparation.materialIDList is at its limit. It then deducts the IceCream, tries to play an
 * entry voice for a random selected army member and targets the "Mini_Game" scene. It loads
 * "Loading" either after the voice delay, with fightBackground shown, or at once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LevelControl : MonoBehaviour {
    #region 成员变量
    public GameObject selectLevel;                      //选择关卡
    public GameObject preparationRoom;                  //准备房间
    public Transform rewardItems;                       //掉落物品
    private static Ray ray;
    private static RaycastHit hit;
    public SpriteText gold;
    public SpriteText iceCream;
    public SpriteText expenditureIceCream;
    public GameObject fightBackground;
    #endregion
    private ArrayList selectedArmyArray;
    private UserProfileManager _UserProfileManager;
    private ArrayList list;
    
    /// <summary>
    /// Starts true and is only ever set to false, in PlayAudio's catch. It decides whether
    /// StartGame waits for the voice.
    /// </summary>
    private bool haveMeiZi = true;
    public MusicPlayer music;
    private static int count=0;

    void Awake()
    {
        _UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
    }
   
   void Start()
   {
       count++;
   }
    //出场音频
   public void PlayAudio()
    {
        // Collects the ids of non-empty army slots and plays one chosen at random. Each slot
        // dictionary must hold an "id" key, because that lookup sits outside the try.
        selectedArmyArray = _UserProfileManager.getSelectedArmy();
        list = new ArrayList();
        for (int i = 0; i < selectedArmyArray.Count; i++)
        {
            Dictionary<string, string> army = (Dictionary<string, string>)selectedArmyArray[i];
            if (army["id"] != string.Empty)
            {
                list.Add(army["id"]);
            }
        }
        try
        {
            // Random.Range with int arguments excludes the upper bound, so every index is valid
            // when the list has members. With an empty list, list[0] throws and the catch runs.
            int index = UnityEngine.Random.Range(0, list.Count);
            int roleId = int.Parse(list[index].ToString());
            int audioId = int.Parse(UserFile.Instance.ReadString(roleId.ToString(), "EnterLevelAudioId", UserFile.Instance.m_hasRoleDicContent));
            music.Play(audioId, false, 1f);
        }
        catch 
        {
            
          
            // Any failure while choosing, parsing or playing lands here, so StartGame loads the
            // next scene without the delay.
            haveMeiZi = false;
           
        }
    }
    /// <summary>
    /// 返回选择关卡界面
    /// </summary>
    void BackSelectLevel()     //返回选择关卡界面
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        // The panel switch happens in the callback, after the door has closed.
        DoorController.instance.CloseDoor(OnComplete_BackSelectLevel);          

    }

    private void OnComplete_BackSelectLevel()
    {
        selectLevel.SetActive(true);
        preparationRoom.SetActive(false);
        foreach (Transform item in rewardItems)             //清空掉落物品
        {
            item.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 准备房间"出征"方法
    /// </summary>
    void StartGame()          //开始游戏
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        // Example: IceCream 10 and a cost text of "12" give -2, so the IceCream dialog opens and
        // nothing is deducted.
        int iceCreamLeft = PlayerPrefs.GetInt("IceCream") - int.Parse(expenditureIceCream.Text);
        if (iceCreamLeft >= 0)
        {
            if (InitPreparation.materialIDList != null && InitPreparation.materialIDList.Count > 0)
            {
                foreach (var item in InitPreparation.materialIDList)
                {
                    bool overLimit = MaterialControl.instance.OverUpperLimitNumber(item);
                    if (overLimit)
                    {
                        LoadResourceController.ShowOverUpperLimitText();
                        // Returning here leaves IceCream untouched, because the deduction comes
                        // after this check.
                        return;
                    }
                }
            }//检查材料是否达到上限
            PlayerPrefs.SetInt("IceCream", iceCreamLeft);
            // Must run before haveMeiZi is read below, since a failed voice clears it.
            PlayAudio();
            LoadingManager lvl = GameObject.Find("LvlManager").GetComponent<LoadingManager>();
            lvl.setSceneId("Mini_Game");
            if (haveMeiZi)
            {
                fightBackground.SetActive(true);
                // Invoke calls LoadNext by its name string, so renaming LoadNext breaks the
                // delayed load.
                Invoke("LoadNext",MusicPlayer.shichang);
            }
            else
            {
                Application.LoadLevel("Loading");
            }
            // Runs on both load paths and resets the lose flag that ModeChoice later reads.
            UserProfileManager.SetLose(0);
        }
        else
        {
            LoadResourceController.ShowIceCreamDialog();
        }
    }
    public void LoadNext()
    {
        Application.LoadLevel("Loading");
    }
    public static RaycastHit GetHit()
    {
        return hit;
    }

    public static void InitCount()
    {
        count=0;
    }
}
