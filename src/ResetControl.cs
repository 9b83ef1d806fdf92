/*
 * Reset returns the save to a new-game state. It calls the profile's resetGameData, clears VIP,
 * sets ice cream to 0, rewrites the material and character data, keeps Forrest1 at level 1 and
 * deletes level, guide, army and timer keys. It then has the helper classes clear their own stored
 * tips and counters.
 */
using UnityEngine;

public class ResetControl : MonoBehaviour {
    /// <summary>
    /// Each ID becomes a PlayerPrefs key "Army" plus the ID, such as "Army1000003", which Reset
    /// deletes.
    /// </summary>
    private  static string[] m_ArmyIDArr = { "1000003", "1000004", "1000005", "1000006", "1000007", "1000008","1000009", "1000010", "1000011" };
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
   private void Reset()
    {
        UserProfileManager userProfile = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
        userProfile.resetGameData();
        PlayerPrefs.DeleteKey("PlayerSkiLevel");
        UserProfileManager.M_bIsVip = false; 
        PlayerPrefs.SetInt("IceCream", 0);
        // This is taken before GetMeiziData.Reset is called further down.
        string meiziData = GetMeiziData._instance.GetInitAttackAndBlood();
        // Entries are separated by semicolons, and each entry is an ID and a count joined by an
        // apostrophe; every count starts at 0.
        PlayerPrefs.SetString("Material", "30001001'0;30001002'0;30001003'0;30002001'0;30002002'0;30002003'0;30003001'0;30003002'0;30003003'0;31001000'0;31001001'0;31001002'0;31001003'0;31001004'0;31001005'0;31001006'0;31001007'0;31001008'0;31001009'0;31002000'0;31002001'0;31002002'0;31002003'0;31002004'0;31002005'0;31002006'0;31002007'0;31002008'0;31002009'0");
        PlayerPrefs.SetString("MeiZiDate", meiziData);
        MaterialControl.Reset();
        GetMeiziData.Reset();
        PlayerPrefs.DeleteKey("bossLevelSelectState");
        PlayerPrefs.DeleteKey("BattleType");
        PlayerPrefs.DeleteKey("maskLevel");
        PlayerPrefs.DeleteKey("maskRank");
        PlayerPrefs.DeleteKey("staffLevel");
        PlayerPrefs.DeleteKey("staffRank");
        // Only the first Forrest stage keeps a value, set to 1; the others are deleted so they
        // read as unset.
        PlayerPrefs.SetInt("Forrest1_lvl", 1);
        PlayerPrefs.DeleteKey("Forrest2_lvl");
        PlayerPrefs.DeleteKey("Forrest3_lvl");
        PlayerPrefs.DeleteKey("Forrest5_lvl");
        PlayerPrefs.DeleteKey("Forrest6_lvl");
        PlayerPrefs.DeleteKey("BaseTime");
        PlayerPrefs.DeleteKey("PlotMsg");
        PlayerPrefs.DeleteKey("GuideStep");
        PlayerPrefs.DeleteKey("gameID");
        PlayerPrefs.DeleteKey("gameLevel");
        for (int i = 0; i < m_ArmyIDArr.Length; i++)
        {
            PlayerPrefs.DeleteKey("Army" + m_ArmyIDArr[i]);  
        }
        CheckController.ClearMeiZiUnlockTips();
        CheckController.ClearSkillUnlockTips();
        CheckController.ClearSecondaryAttackTips();
        CheckController.ClearMeiZiAdd();
        CheckController.ClearSkillAdd();
        UserProfileManager.DeleteIsVip();
        UserProfileManager.DeleteVipForMopUp();
        RefreshChances.DeleteMopUpKey();
        RefreshChances.DeleteBossLevelChances();
        RefreshChances.DeleteBaseTime();
    }
}
