/*
 * At scene start, compares the saved game level with unlock levels from three sources (MeiZi and
 * skill rows in UserFile config, and Forrest definitions carrying UnlockLevel). For each newly
 * reached unlock it writes a PlayerPrefs flag so that unlock is announced only once, and each
 * check raises its show flag on its first new unlock. Start then chains the tip coroutines in the
 * order MeiZi, skill, secondary attack, starting each next one from the callback handed to the
 * previous popup and skipping categories with nothing new. The static Clear methods delete these
 * flags so the tips can appear again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckController : MonoBehaviour
{
    #region 唯一登录
    private const string LEVEL_KEY = "PlayerSkiLevel";
    #endregion

    #region 技能解锁提示
    private bool showSkillUnlockTips = true;

    /// <summary>
    /// Five-digit prefixes used only by the Clear methods; they equal the first five characters of
    /// the matching SkillIDs entries, so both build the same keys.
    /// </summary>
    private static List<int> SkillUnlockTipsIDs = new List<int>()
		{
				90002,
				90003,
				90004,
				90005,
				90006,
				90007
		};
    #endregion

    #region 技能解锁新增标记
    /// <summary>
    /// Config row keys read in CheckSkill; only the first five characters go into the PlayerPrefs
    /// key, so 90002001 becomes "SkillUnlockTips90002".
    /// </summary>
    private static List<int> SkillIDs = new List<int>()
		{
				90002001,
				90003001,
				90004001,
				90005001,
				90006001,
				90007001
		};
    #endregion

    #region 妹子解锁提示
    private bool showMeiZiTips = true;

    /// <summary>
    /// Used whole, both as config row keys and inside the PlayerPrefs keys.
    /// </summary>
    private static List<int> MeiZiIDs = new List<int>()
		{//用于检查妹子
				1000011,
				1000003,
				1000008,
                1000009,
                1000006,
                1000004,
                1000010,
                1000005,
                1000007
        };
	#endregion

	#region 技能第二次攻击解锁提示
	private bool showSecondaryAttackTips = true;
	#endregion
	
	//检查解锁按钮
	int gameLevel;
    //检查技能
    bool showCheckSkill = false;
    //检查妹子
    bool showCheckMeiZi = false;
    //检查第二次攻击
    bool showCheckSecondaryAttack = false;
    private List<int> specialGameLevel = new List<int>();

	void Start()
	{
		// While the player's level is in this list, no check records anything, and an unlock whose
		// level is in the list is never recorded by these checks.
		specialGameLevel.Add(1);
		specialGameLevel.Add(2);
		specialGameLevel.Add(3);
		specialGameLevel.Add(6);
        specialGameLevel.Add(15);
		
		UserProfileManager userProfile = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		gameLevel = userProfile.getGameLevel();
		
        // All three checks must finish before the chain below, because they set the show flags it
        // reads.
        CheckMeiZi();
        CheckSkill();
		CheckSecondaryAttack();
		
		//妹子解锁提示
		if (showCheckMeiZi)
		{
			// Each next tip is started inside the callback handed to the previous popup, so the
			// order is MeiZi, then skill, then secondary attack.
			StartCoroutine(ShowMeiZiUnLockTips(delegate(IUIObject p)
				{
					//解锁提示后，解锁技能提示
					if (showCheckSkill)
					{
						StartCoroutine(ShowSkillUnlockTips(delegate(IUIObject p1)
									   {
							if (showCheckSecondaryAttack)
							{
								StartCoroutine(ShowSecondaryAttackTips(null));
							}
						}));
					}
					else if (showCheckSecondaryAttack)
					{
						StartCoroutine(ShowSecondaryAttackTips(null));
					}
				}));
		}
		else
        {
            //解锁提示后，解锁技能提示
            if (showCheckSkill)
            {
                StartCoroutine(ShowSkillUnlockTips(delegate(IUIObject p)
                    {
						if (showCheckSecondaryAttack)
						{
							StartCoroutine(ShowSecondaryAttackTips(null));
						}
					}));
            }
			else if (showCheckSecondaryAttack)
			{
				StartCoroutine(ShowSecondaryAttackTips(null));
			}
        }
	}
	
	#region 检查解锁 显示技能解锁界面
    public void CheckSkill()
    {
        for (int i = 0; i < SkillIDs.Count; i++)
        {
            string id = SkillIDs[i].ToString();
            // int.Parse throws if the UnlockGrade value is not an integer.
            int unlockGrade = int.Parse(UserFile.Instance.ReadString(id, "UnlockGrade",
				UserFile.Instance.m_hasSkillDicContent));
            // Example: at game level 5 an unlock grade of 4 is recorded; at game level 6 nothing
            // is recorded; an unlock grade of 3 is never recorded.
            if (!specialGameLevel.Contains(gameLevel) && unlockGrade <= gameLevel
                && !specialGameLevel.Contains(unlockGrade) && GetSkillUnlockTips(id) == 0)
            {
                // The flag is written as soon as the unlock is found, before any tip appears.
                // Every match is flagged, but only the first match raises showCheckSkill.
                SetSkillUnlockTips(id);
                if (showSkillUnlockTips)
                {
                    showSkillUnlockTips = false;
                    showCheckSkill = true;
                }
            }
        }
    }

    public IEnumerator ShowSkillUnlockTips(LoadResourceController.BtnClickEvent evt)
    {
        // The tip appears 0.8 seconds after the coroutine starts.
        yield return new WaitForSeconds(0.8f);
        LoadResourceController.ShowSkillAlreadyText(evt);

    }
	
    //技能解锁提示
    public void SetSkillUnlockTips(string id)
    {
        // Substring needs an id of at least five characters.
        PlayerPrefs.SetInt("SkillUnlockTips" + id.Substring(0, 5), 1);
    }

    public int GetSkillUnlockTips(string id)
    {
        return PlayerPrefs.GetInt("SkillUnlockTips" + id.Substring(0, 5), 0);
    }
    #endregion

    #region 删除
    public static void ClearSkillUnlockTips()
    {
        foreach (int id in SkillUnlockTipsIDs)
        {
            PlayerPrefs.DeleteKey("SkillUnlockTips" + id.ToString().Substring(0, 5));
        }
    }
    public static void ClearSkillAdd()
    {
        foreach (int id in SkillUnlockTipsIDs)
        {
            // Deletes keys in the form "Skill_90002_LK".
            PlayerPrefs.DeleteKey("Skill_" + id.ToString().Substring(0, 5) + "_LK");
        }
    }
    #endregion

    #region 检查解锁 显示妹子解锁界面
    public void CheckMeiZi()
    {
        for (int i = 0; i < MeiZiIDs.Count; i++)
        {
            string id = MeiZiIDs[i].ToString();
            int unlock = int.Parse(UserFile.Instance.ReadString(id, "UnLock",
				UserFile.Instance.m_hasRoleDicContent));
            if (!specialGameLevel.Contains(gameLevel) && gameLevel >= unlock 
				&& !specialGameLevel.Contains(unlock) && GetMeiZiUnlockTips(MeiZiIDs[i]) == 0)
            {
                SetMeiZiUnlockTips(MeiZiIDs[i]);
                if (showMeiZiTips)
                {
                    showMeiZiTips = false;
                    showCheckMeiZi = true;
                }
            }
        }
    }

	public IEnumerator ShowMeiZiUnLockTips(LoadResourceController.BtnClickEvent evt)
    {
        yield return new WaitForSeconds(0.8f);
        LoadResourceController.ShowMeiZiUnLockText(evt);

    }

    public void SetMeiZiUnlockTips(int id)
    {
        PlayerPrefs.SetInt("MeiZiUnlockTips" + id, 1);
    }
    public int GetMeiZiUnlockTips(int id)
    {
        return PlayerPrefs.GetInt("MeiZiUnlockTips" + id, 0);
    }
    #endregion

    #region 删除
    public static void ClearMeiZiUnlockTips()
    {
        foreach (int id in MeiZiIDs)
        {
            PlayerPrefs.DeleteKey("MeiZiUnlockTips" + id);
        }
    }
    public static void ClearMeiZiAdd()
    {
        foreach (int id in MeiZiIDs)
        {
            PlayerPrefs.DeleteKey("Army" + id);
        }
    }
    #endregion

	#region 检查解锁 显示第二次攻击解锁界面
	public void CheckSecondaryAttack()
	{
		// Requires a GameObject named ForrestConfiguration; its FD_ForrestConfiguration supplies
		// the keys and definitions.
		FD_ForrestConfiguration config = GameObject.Find("ForrestConfiguration").GetComponent<FD_ForrestConfiguration>(); 
		ArrayList forrestKeys = config.GetForrestArray(); 
		foreach (string forrestKey in forrestKeys)
		{ 
			StarStrike_ObjectDefinition def = config.GetDefinition(forrestKey);
			if (def.HasAttribute("UnlockLevel"))
			{
				int level = int.Parse(def.GetAttributeValue("UnlockLevel")); 
				// The flag uses the definition's "key" attribute, not the forrestKey that was
				// iterated.
				string id = def.GetAttributeValue("key");
				if (!specialGameLevel.Contains(gameLevel) && gameLevel >= level 
					&& !specialGameLevel.Contains(level) && GetSecondaryAttackTips(id) == 0) 
				{
					SetSecondaryAttackTips(id);
					if (showSecondaryAttackTips)
					{
						showSecondaryAttackTips = false;
						showCheckSecondaryAttack = true;
					}
				}
			}
		}
	}
	
	public IEnumerator ShowSecondaryAttackTips(LoadResourceController.BtnClickEvent evt)
	{
		yield return new WaitForSeconds(0.8f);
		LoadResourceController.ShowSecondaryAttackText(evt);
	}

	//技能第二次攻击解锁提示
	public void SetSecondaryAttackTips(string key) 
	{ 
		PlayerPrefs.SetInt("SecondaryAttackTips"+key, 1); 
	}
	public int GetSecondaryAttackTips(string key)
	{
		return PlayerPrefs.GetInt("SecondaryAttackTips"+key, 0);
	}
	
	public static void ClearSecondaryAttackTips()
	{
		// Deletes four fixed key names built with the same "SecondaryAttackTips" prefix as
		// SetSecondaryAttackTips.
		PlayerPrefs.DeleteKey("SecondaryAttackTipsForrest2_lvl");
		PlayerPrefs.DeleteKey("SecondaryAttackTipsForrest3_lvl");
		PlayerPrefs.DeleteKey("SecondaryAttackTipsForrest5_lvl");
		PlayerPrefs.DeleteKey("SecondaryAttackTipsForrest6_lvl");
	}
	#endregion
}
