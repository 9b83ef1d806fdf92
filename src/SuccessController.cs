/*
 * Runs the battle-victory panel. Each enable resets its visuals, starts an entrance tween sequence
 * and calls Success, which reads the finished level's ID from UserProfileManager and grants its
 * reward. Coin-boss levels add coins only, other boss levels list material rewards, and normal
 * levels add money and materials and may raise the saved game level. iTween oncomplete callbacks
 * on this object chain the animation: the trophy punch, the panda shake with looping light and
 * heart, and the staggered material pop-in followed by fade-ins. Update drives a ping-pong panda
 * flip-book and, after three seconds, turns a click into leaving the panel.
 */
using UnityEngine;
using System.Collections;

public class SuccessController : MonoBehaviour
{
    public SpriteText aquiredCoin;//获得的金币数量
    public Transform materials;//获得的材料
    public Transform coin;
    /// <summary>
    /// Decides how a click leaves the panel and whether the sound_fig_5 clip plays.
    /// </summary>
    public bool isMopUp;//判断是否为扫荡
    /// <summary>
    /// Set true in OnEnable just before Success, so the mop-up sound plays at most once per enable.
    /// </summary>
    private bool soundMopUpOnce;//扫荡音效只播放一次
    private UserProfileManager m_UserProf;
    /*******************************************************新属性*******************************************************/
    public GameObject awardIcon;//奖杯
    public GameObject panda;//熊猫头像
    /// <summary>
    /// Flip-book frames; PandaAnimation needs at least two for the page to stay in range.
    /// </summary>
    public Texture[] pandaIcon;//熊猫
    /// <summary>
    /// Minimum seconds between flip-book frames.
    /// </summary>
    public float pandaSpeed;//熊猫切换
    private int pandaPage = 0;//当前切换图片张数
    private float pandaDelta = 0;//延时
    /// <summary>
    /// True while the flip-book steps forward, false while it steps back.
    /// </summary>
    private bool pandaBool;//来回切换
    //背景蓝色板
    public GameObject bluePlane;
    //物品
    public GameObject material1;
    public GameObject material2;
    public GameObject material3;
    //淡入物
    public GameObject fadeInObj1;
    public GameObject fadeInObj2;
    public GameObject fadeInObj3;
    public GameObject fadeInObj4;
    public GameObject fadeInObj5;
    public GameObject fadeInObj6;
    public GameObject fadeInObj7;
    public GameObject fadeInObj8;
    public GameObject fadeInObj9;
    public GameObject fadeInObj10;
    public GameObject fadeInObj11;
    public Transform flowers;
    public GameObject light;
    public GameObject heart;
    /// <summary>
    /// Waypoints the heart follows in a loop.
    /// </summary>
    public Transform[] path;

    /// <summary>
    /// Seconds since enable; clicks are ignored until this passes 3.
    /// </summary>
    private float clickTime;

    private void Awake()
    {
        // Requires a GameObject named UserProfile in the scene.
        m_UserProf = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
    }

    private void OnEnable()
    {
        //初始设定
        material1.transform.localScale = Vector3.zero;
        material2.transform.localScale = Vector3.zero;
        material3.transform.localScale = Vector3.zero;
        // Fade targets start fully transparent so BluePlaneAnimationOver can fade them to alpha 1.
        fadeInObj1.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj2.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj3.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj4.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj5.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj6.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj7.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj8.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj9.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj10.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        fadeInObj11.transform.renderer.material.color = new Color(1f, 1f, 1f, 0f);
        clickTime = 0f;
        // Runs after the resets above, so the later pop-in scales the materials from zero and the
        // fades start from alpha 0.
        StartAnimation();
        // Restarts the flip-book at frame 0, moving forward.
        panda.renderer.material.mainTexture = pandaIcon[0];
        pandaPage = 0;
        pandaDelta = 0f;
        pandaBool = true;

        soundMopUpOnce = true;

        // Called after soundMopUpOnce is set, so a mop-up enable plays its sound here.
        Success();
    }

    private void OnDisable()
    {
        soundMopUpOnce = false;
    }

    private void Update()
    {
        clickTime += Time.deltaTime;
        // Outside mop-up, stores FD_ChooseLevel as the target scene on LvlManager's LoadingManager
        // and loads the Loading scene.
        if (clickTime > 3.0f && Input.GetMouseButtonDown(0) && !isMopUp)
        {
            LoadingManager control = GameObject.Find("LvlManager").GetComponent<LoadingManager>();
            control.setSceneId("FD_ChooseLevel");
            Application.LoadLevel("Loading");
        }
        else if (clickTime > 3.0f && Input.GetMouseButtonDown(0) && isMopUp)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
            clickTime = 0;
            // Hides the object three levels up, so this panel must sit at least that deep.
            // Resetting clickTime makes the next click wait three seconds again.
            transform.parent.parent.parent.gameObject.SetActive(false);
        }
        PandaAnimation();
    }

    /// <summary>
    /// 将获得的材料和名称显示到界面上
    /// </summary>
    public void Success()
    {
        //【扫荡时播放音效】
        if (isMopUp && soundMopUpOnce)
        {
            soundMopUpOnce = false;
            AudioManager.Instance.Play(Resources.Load("Music/sound_fig_5") as AudioClip);
        }

        // Rows of (material id, count); an id of 0 marks an empty row. LevelReward replaces this
        // array through its out parameter.
        int[,] awardInfos = new int[5, 2];//获得材料的id数组
        // Stays 0 unless the level is a normal one.
        int normalIndex = 0;//当前完成关卡在id的结束位置

        string strLevel = m_UserProf.getGameID();//获取当前完成关卡
        int level = int.Parse(strLevel);

        // Coin bosses grant coins only: no materials and no level progress.
        if (ConfigData.ConfigDataID.BossIDForCoin.Contains(level))//关卡是金币boss【完成一开始播放的剧情战斗】
        {
            int coins = GetReward.BossRewardMoney(level);
            aquiredCoin.Text = coins.ToString();
            //【增加金币】
            CommonMethods.UserGold.SaveCoin((CommonMethods.UserGold.GetCoin() + coins));
            coin.gameObject.SetActive(true);
            materials.gameObject.SetActive(false);

            // BattleType is 1 after boss fights and 2 after normal levels.
            PlayerPrefs.SetInt("BattleType", 1);
            //【金币位置】
            coin.localPosition = new Vector3(6.377007f, 1.72f, -30f);
        }
        else//【除金币外，所有战斗后，获得材料界面显示】
        {
            coin.gameObject.SetActive(false);
            materials.gameObject.SetActive(true);
            //【四个素材位置初始化】
            for (int i = 0; i < materials.childCount; i++)
            {
                // Hides every slot, then always re-shows child 3, so materials needs at least four
                // children.
                materials.GetChild(i).gameObject.SetActive(false);
            }
            materials.GetChild(3).gameObject.SetActive(true);

            if (ConfigData.ConfigDataID.BossIDForUpGradeMaterial.Contains(level))//关卡是普通升级【Boss战斗上面，Boss名字下面的材料】
            {
                // Both boss types read from the boss table but use different reward columns.
                GetReward.LevelReward(strLevel, "LevelMaterial", out awardInfos, UserFile.Instance.m_hasBossDicContent);
                PlayerPrefs.SetInt("BattleType", 1);
            }
            else if (ConfigData.ConfigDataID.BossIDForAdvancedMaterial.Contains(level))//进阶材料Boss【Boss战斗上面，Boss名字下面的材料】
            {
                GetReward.LevelReward(strLevel, "StepMaterial", out awardInfos, UserFile.Instance.m_hasBossDicContent);
                PlayerPrefs.SetInt("BattleType", 1);
            }
            else if (ConfigData.ConfigDataID.normalIdList.Contains(level))//【非Boss关卡奖励】关卡是普通小关【战斗结束后，左侧金币和材料】
            {
                // Normal levels grant materials and the row's money, which is added to the saved
                // coins and shown with them.
                GetReward.LevelReward(strLevel, "material", out awardInfos, UserFile.Instance.m_hasNormalDicContent);
                string money = UserFile.Instance.ReadString(strLevel, "money", UserFile.Instance.m_hasNormalDicContent);
                aquiredCoin.Text = money;
                CommonMethods.UserGold.SaveCoin((CommonMethods.UserGold.GetCoin() + int.Parse(money)));
                coin.gameObject.SetActive(true);
                materials.gameObject.SetActive(true);

                coin.localPosition = new Vector3(6.377007f, 3.524171f, -30f);
                materials.localPosition = new Vector3(-2.399635f, -4.40451f, -30f);//【关卡胜利界面通用材料位置】

                PlayerPrefs.SetInt("BattleType", 2);
                normalIndex = ConfigData.ConfigDataID.normalIdList.IndexOf(level);//level关卡在普通关卡的索引
            }
            else
            {
                // An ID in none of the lists throws here, ending Success and OnEnable before any
                // material is shown.
                throw new System.Exception("不存在的关卡类型！");
            }

            // Non-empty rows fill slots from child 0 in order. For example, rows (0,0), (id,2) put
            // that id in child 0.
            int indexMaterial = 0;
            for (int j = 0; j < awardInfos.GetLength(0); j++)
            {
                int id = awardInfos[j, 0];
                if (id == 0)continue;
                //【显示材料信息，赋值】
                Transform goods = materials.GetChild(indexMaterial);
                goods.gameObject.SetActive(true);
                UIButton goodsBtn = goods.GetComponent<UIButton>();
                string iconName = UserFile.Instance.ReadString(id.ToString(), "IconName", UserFile.Instance.m_hasGoodsDicContent);
                goodsBtn.renderer.material.mainTexture = Resources.Load<Texture2D>("MatTexture/" + iconName);
                EnumController.MaterialRank rank = (EnumController.MaterialRank)(int.Parse(UserFile.Instance.ReadString(id.ToString(), "Rank", UserFile.Instance.m_hasGoodsDicContent)));

                // Only White, Green and Blue swap the background; other ranks keep the current
                // texture.
                if (rank == EnumController.MaterialRank.White)
                {
                    goodsBtn.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matWhite2") as Texture;
                }
                else if (rank == EnumController.MaterialRank.Green)
                {
                    goodsBtn.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matGreen2") as Texture;
                }
                else if (rank == EnumController.MaterialRank.Blue)
                {
                    goodsBtn.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matBlue2") as Texture;
                }

                SpriteText goodsNum = goods.FindChild("Num").GetComponent<SpriteText>();
                goodsNum.Text = "X" + awardInfos[j, 1];

                SpriteText goodsName = goods.FindChild("Text").GetComponent<SpriteText>();
                goodsName.Text = UserFile.Instance.ReadString(id.ToString(), "Name", UserFile.Instance.m_hasGoodsDicContent);

                indexMaterial++;
            }
            // Example: finishing 2001001 gives index 0, so nextGameLevel is 2; if the saved level
            // is 1 it becomes 2. Replaying an earlier level never lowers it. Boss levels keep
            // normalIndex 0 but fail the normalIdList test.
            int nextGameLevel = normalIndex + 2;
            int currentlevel = m_UserProf.getGameLevel();
            if (ConfigData.ConfigDataID.normalIdList.Contains(level) && nextGameLevel > currentlevel)
            {
                m_UserProf.setGameLevel(nextGameLevel);
            }
        }
    }

    /// <summary>
    /// One table is reused for the three tweens, so all of them share delay 0.2, time 0.2, linear
    /// easing, islocal and this object as the oncomplete target. Only the position and the callback
    /// name change between them.
    /// </summary>
    private void StartAnimation()
    {
        //插值设定动画
        Hashtable ht = new Hashtable();
        ht.Add("easeType", iTween.EaseType.linear);
        //奖杯
        ht.Add("delay", 0.2f);
        ht.Add("time", 0.2f);
        ht.Add("x", 37.71093f);
        ht.Add("y", 5.089758f);
        ht.Add("z", -12f);
        ht.Add("islocal", true);
        ht.Add("oncomplete", "AwardIconAnimationOver");
        ht.Add("oncompletetarget", gameObject);
        iTween.MoveFrom(awardIcon, ht);

        //熊猫
        ht["x"] = -25.68135f;
        ht["y"] = -1.790401f;
        ht["z"] = -20f;
        ht["oncomplete"] = "PandaAnimationOver";
        iTween.MoveFrom(panda, ht);

        //背景蓝色板
        ht["x"] = 0;
        ht["y"] = 0;
        ht["z"] = 0;
        ht["oncomplete"] = "BluePlaneAnimationOver";
        // Scales the blue plane from zero up to its current scale.
        iTween.ScaleFrom(bluePlane, ht);
    }

    /// <summary>
    /// Materials pop in 0.5 seconds apart, and the fade delay matches the moment the last active
    /// one finishes. With only material1 active, the delay is 0.5; with all three, it is 1.5. Any
    /// other active pattern gets delay 0.
    /// </summary>
    private void BluePlaneAnimationOver()
    {
        //道具回弹
        iTween.ScaleTo(material1, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5f, "easeType", iTween.EaseType.linear));
        iTween.ScaleTo(material2, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
        iTween.ScaleTo(material3, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5f, "delay", 1f, "easeType", iTween.EaseType.linear));
        //雪人、字体、背景、红花朵 淡入
        Hashtable ht = new Hashtable();
        ht.Add("alpha", 1f);
        ht.Add("time", 0.5f);
        if (material1.gameObject.activeSelf && !material2.gameObject.activeSelf && !material3.gameObject.activeSelf)
        {
            ht.Add("delay", 0.5f);
        }
        else if (material1.gameObject.activeSelf && material2.gameObject.activeSelf && !material3.gameObject.activeSelf)
        {
            ht.Add("delay", 1.0f);
        }
        else if (material1.gameObject.activeSelf && material2.gameObject.activeSelf && material3.gameObject.activeSelf)
        {
            ht.Add("delay", 1.5f);
        }
        else
        {
            ht.Add("delay", 0f);
        }
        iTween.FadeTo(fadeInObj1, ht);
        iTween.FadeTo(fadeInObj2, ht);
        iTween.FadeTo(fadeInObj3, ht);
        iTween.FadeTo(fadeInObj4, ht);
        iTween.FadeTo(fadeInObj5, ht);
        iTween.FadeTo(fadeInObj6, ht);
        iTween.FadeTo(fadeInObj7, ht);
        iTween.FadeTo(fadeInObj8, ht);
        iTween.FadeTo(fadeInObj9, ht);
        iTween.FadeTo(fadeInObj10, ht);
        iTween.FadeTo(fadeInObj11, ht);
    }

    private void AwardIconAnimationOver()
    {
        //奖杯
        iTween.PunchScale(awardIcon, new Vector3(0.5f, 0f, 0f), 0.8f);
    }

    /// <summary>
    /// Shakes the panda once, then loops the light's alpha up and down every 0.9 seconds. It also
    /// sends the heart along path every 1.5 seconds while fading it to 0 over the same loop.
    /// </summary>
    private void PandaAnimationOver()
    {
        //熊猫晃动
        iTween.PunchPosition(panda, new Vector3(50f, 0f, 0f), 0.8f);
        //灯光透明度循环
        Hashtable lightht = new Hashtable();
        lightht.Add("alpha", 1);
        lightht.Add("time", 0.9f);
        lightht.Add("looptype", iTween.LoopType.pingPong);
        iTween.FadeTo(light, lightht);
        //心形动画
        Hashtable heartht = new Hashtable();
        heartht.Add("path", path);
        lightht.Add("islocal", true);
        heartht.Add("time", 1.5f);
        heartht.Add("looptype", iTween.LoopType.loop);
        heartht.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(heart, heartht);
        Hashtable alphatht = new Hashtable();
        alphatht.Add("alpha", 0);
        alphatht.Add("time", 1.5f);
        alphatht.Add("looptype", iTween.LoopType.loop);
        iTween.FadeTo(heart, alphatht);
    }

    /// <summary>
    /// Ping-pong flip-book: with three frames, the page runs 0, 1, 2, 1, 0, 1, advancing one step
    /// once pandaDelta exceeds pandaSpeed.
    /// </summary>
    private void PandaAnimation()
    {
        if (pandaDelta > pandaSpeed)
        {
            if (pandaBool)
            {
                pandaPage += 1;
            }
            else
            {
                pandaPage -= 1;
            }
            panda.renderer.material.mainTexture = pandaIcon[pandaPage];
            pandaDelta = 0;
        }
        else
        {
            pandaDelta += Time.deltaTime;
        }
        // The direction is checked after each step, so reaching either end flips it before the
        // next advance.
        if (pandaPage == pandaIcon.Length - 1)
        {
            pandaBool = false;
        }
        else if (pandaPage == 0)
        {
            pandaBool = true;
        }
        else
        {
            Debug.Log("维持当前状态");
        }
    }
}
