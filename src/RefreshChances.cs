/*
 * Keeps the daily counts of boss fights and normal-level sweeps in PlayerPrefs, under keys of the
 * form <ID>_Chance and <ID>_MopUpTimes. Both kinds share one saved base date. When Check or
 * CheckForNormalLevel finds that today is later, both sets are reset from the BossLevel and
 * NormalLevel tables and the base date moves to today. On the same day, a VIP whose top-up flag in
 * UserProfileManager is unset gets one top-up, after which the flag is set. The getters run a
 * check before every read.
 */
using UnityEngine;
using System;


public class RefreshChances
{
    private UserProfileManager m_UserProf;

    public static int ExtraMopUpTimesForVip = 1;
    /// <summary>
    /// Normal level IDs run from minLevelID up to but not including maxLevelID, 60 levels in all.
    /// </summary>
    public static int minLevelID = 2001001;
    public static int maxLevelID = 2001061;
    /// <summary>
    /// BOSS列表
    /// </summary>
    private static int[] m_BossIDs = new int[]{2002001, 2002002, 2002003, 2002004, 2002005, 2002006, 2002007, 2002008,};
    /// <summary>
    /// 基础时间：0年，1月，2日
    /// </summary>
    private int[] m_BaseTime = new int[3];

    /// <summary>
    /// 检查时间
    /// </summary>
    private int[] m_CheckTime = new int[3];

    /// <summary>
    /// 构造函数
    /// </summary>
    public RefreshChances()
    {
        // On first run today becomes the base date, so no reset happens until the next day. Until
        // then, counts come from the getters' missing-key paths.
        if (!PlayerPrefs.HasKey("BaseTime"))
        {
            RecordTime(ref m_BaseTime);
            ArrToString();
        }
        else
        {
            StringToArr();
        }
    }


    #region Boss关卡
    /// <summary>
    /// 检查，extraTimes为基础赠送的挑战次数
    /// </summary>
    /// <param name="extraTimes"></param>
    public void Check(int extraTimes = 1)
    {
        // Refill check: boss counts are reset from the BossLevel table once per new day. VIP
        // players get extraTimes added on top, marked as given so the same-day top-up skips it.
        RecordTime(ref m_CheckTime);

        if (Refresh(0))
        {
            SetBossLevelChance(extraTimes.ToString());
            SetNormalLevelChance(ExtraMopUpTimesForVip.ToString());//两种次数共用BaseTime，新的一天一起刷新
            // Copies year, month and day so that later calls on the same day compare equal and
            // skip the reset.
            for (int i = 0; i < 3; i++)
            {
                m_BaseTime[i] = m_CheckTime[i];
            }
            ArrToString();
        }
        else if (UserProfileManager.M_bIsVip && UserProfileManager.GetIsVip() == 0)
        {
            // Each existing boss count rises by 1 whatever extraTimes is, and a missing one is
            // created from the table value.
            for (int i = 0; i < m_BossIDs.Length; i++)
            {
                string gameTimes = m_BossIDs[i].ToString() + "_Chance";

                if (PlayerPrefs.HasKey(gameTimes))
                {

                    int times = PlayerPrefs.GetInt(gameTimes);
                    times++;
                    PlayerPrefs.SetInt(m_BossIDs[i].ToString() + "_Chance", times);
                }
                else
                {
                    SetBossLevelChance(m_BossIDs[i], "1");
                }                            

            }//for

            UserProfileManager.SetIsVip();
        }
        
    }
    private void SetBossLevelChance(string extraTimes = "1")
    {
        for (int i = 0; i < m_BossIDs.Length; i++)
        {
            // The table's Chance cell is the base count; int.Parse throws if that cell is empty.
            int times = int.Parse(UserFile.Instance.ReadString(m_BossIDs[i].ToString(), "Chance", UserFile.Instance.m_hasBossDicContent));
            if (UserProfileManager.M_bIsVip)
            {
                times += int.Parse(extraTimes);
                UserProfileManager.SetIsVip();
            }
            PlayerPrefs.SetInt(m_BossIDs[i].ToString() + "_Chance", times);
        }//for

    }//SetBossLevelChance


    private void SetBossLevelChance(int gameID, string extraTimes = "1")
    {
        int times = int.Parse(UserFile.Instance.ReadString(gameID.ToString(), "Chance", UserFile.Instance.m_hasBossDicContent));
        if (UserProfileManager.M_bIsVip)
        {
            times += int.Parse(extraTimes);
        }
        PlayerPrefs.SetInt(gameID.ToString() + "_Chance", times);

    }//SetBossLevelChance





    public int GetBossLevelChance(int gameID)
    {
        // Check runs first so that a new day's reset happens before the stored value is read.
        Check();

        if (!PlayerPrefs.HasKey(gameID + "_Chance"))
        {
            SetBossLevelChance(gameID);
        }
        return PlayerPrefs.GetInt(gameID + "_Chance");
    }//GetBossLevelChance

    /// <summary>
    /// 保存boos关挑战次数
    /// </summary>
    /// <param name="gameID"></param>
    public void SaveBossLevelChance(string gameID, int times)
    {
        // A negative count is rejected with an exception before anything is written.
        if (times < 0)
        {
            throw (new Exception("挑战次数不能小于零！"));
        }
        PlayerPrefs.SetInt(gameID + "_Chance", times);
    }

    #endregion


    #region 普通关卡
    public int GetMopUpTimes(int gameID)//强制更新 地图界面 点击出事化界面 检测刷新次数
    {
        // Mirrors Check for sweep counts; on a new day it also resets boss counts with the default
        // extra of 1.
        CheckForNormalLevel(ExtraMopUpTimesForVip);
        if (!PlayerPrefs.HasKey(gameID + "_MopUpTimes"))
        {
            SetNormalLevelChance(gameID);
        }
        return PlayerPrefs.GetInt(gameID + "_MopUpTimes");
    }//GetMopUpTimes

    private void SetNormalLevelChance(int gameID, string extraTimes = "1")
    {         
            int times = 0;
            // TryParse leaves 0 when the MopUpTimes cell is empty or not a number, and a negative
            // value is clamped to 0, so a VIP still gets the extra times.
            int.TryParse(UserFile.Instance.ReadString(gameID.ToString(), "MopUpTimes", UserFile.Instance.m_hasNormalDicContent),out times);//普通关表没有chance这列 与boss表混淆所致
            if (times < 0) times = 0;
            if (UserProfileManager.M_bIsVip)
            {
                times += int.Parse(extraTimes);
            }
            PlayerPrefs.SetInt(gameID.ToString() + "_MopUpTimes", times);

    }//SetNormalLevelChance

    public void CheckForNormalLevel(int extraTimes = 1)
    {//重载 受vip影响 普通关 但是值域单独定义
        RecordTime(ref m_CheckTime);

        if (Refresh(0))
        {
            SetNormalLevelChance(extraTimes.ToString());
            SetBossLevelChance();//两种次数共用BaseTime，新的一天一起刷新
            for (int i = 0; i < 3; i++)
            {
                m_BaseTime[i] = m_CheckTime[i];
            }
            ArrToString();
        }
        else if (UserProfileManager.M_bIsVip && UserProfileManager.GetVipForMopUp() == 0)
        {
            // The VIP sweep top-up adds extraTimes to each stored count and gives a missing level
            // its table value plus 1.
            for (int i = minLevelID; i < maxLevelID; i++)//GAME DATA
            {
                string gameTimes = i.ToString() + "_MopUpTimes";

                if (PlayerPrefs.HasKey(gameTimes))
                {

                    int times = PlayerPrefs.GetInt(gameTimes);
                    times += extraTimes;
                    PlayerPrefs.SetInt(i.ToString() + "_MopUpTimes", times);

                }
                else
                {
                    SetNormalLevelChance(i, "1");
                }

            }//for

            UserProfileManager.SetVipForMopUp();
        }
    }//CheckForNormalLevel
    private void SetNormalLevelChance(string extraTimes = "1")//受vip影响 普通关 重载函数
    {
        int times = 0;
        for (int i = minLevelID; i < maxLevelID; i++)
        {
            times = 0;
            int.TryParse(UserFile.Instance.ReadString(i.ToString(), "MopUpTimes", UserFile.Instance.m_hasNormalDicContent), out times);//普通关表没有chance这列 与boss表混淆所致
            if (times < 0) times = 0;

            if (UserProfileManager.M_bIsVip)
            {
                times += int.Parse(extraTimes);
                UserProfileManager.SetVipForMopUp();
            }
            PlayerPrefs.SetInt(i.ToString() + "_MopUpTimes", times);
        }//for

    }//SetNormalLevelChance

    public void SaveNormalLevelChance(string gameID, int times)
    {
        if (times < 0)
        {
            throw (new Exception("挑战次数不能小于零！"));
        }
        PlayerPrefs.SetInt(gameID + "_MopUpTimes", times);
    }

    #endregion


    /// <summary>
    /// Uses local time, so the day boundary is local midnight.
    /// </summary>
    private void RecordTime(ref int[] arr)
    {
        arr[0] = DateTime.Now.Year;
        arr[1] = DateTime.Now.Month;
        arr[2] = DateTime.Now.Day;

    }

    /// <summary>
    /// Reads the year;month;day string that ArrToString writes.
    /// </summary>
    private void StringToArr()
    {
        string timer = PlayerPrefs.GetString("BaseTime");
        string[] parts = timer.Split(';');
        for (int i = 0; i < parts.Length; i++)
        {
            m_BaseTime[i] = int.Parse(parts[i]);
        }
    }

    private void ArrToString()
    {
        // Concatenation treats the null start as empty, so the result is year, month and day
        // joined by ';'.
        string timeStr = null;
        for (int i = 0; i < 3; i++)
        {
            timeStr += m_BaseTime[i].ToString();
            if (i != 2)
            {
                timeStr += ";";
            }
        }

        PlayerPrefs.SetString("BaseTime", timeStr);
    }


    /// <summary>
    /// Compares the check date with the base date field by field, from year (i = 0) to day (i = 2).
    /// It returns true only when the check date is later. Example: the same year with a later month
    /// returns true at i = 1. An equal date through the day, or an earlier check date, returns
    /// false.
    /// </summary>
    private bool Refresh(int i)
    {
        if (m_CheckTime[i] > m_BaseTime[i])
        {
            return true;
        }
        else if (m_CheckTime[i] < m_BaseTime[i])
        {
            return false;
        }
        else
        {
            if (i == 2)
            {
                return false;
            }
            i++;
            return Refresh(i);
        }

    }

   
    /// <summary>
    /// 清除所有MopUp次数
    /// </summary>
    public static void DeleteMopUpKey()
    {
        // Covers the same 60 normal level IDs as the refresh loops.
        for (int i = minLevelID; i < maxLevelID; i++)
        {
            PlayerPrefs.DeleteKey(i.ToString() + "_MopUpTimes");
        }
    }
    /// <summary>
    /// 清除所有BOSS挑战次数
    /// </summary>
    public static void DeleteBossLevelChances()
    {
        // Deletes boss keys listed in ConfigData's bossList, which may differ from the m_BossIDs array
        // used above.
        for (int i = 0; i < ConfigData.ConfigDataID.bossList.Count; i++)
        {
            PlayerPrefs.DeleteKey(ConfigData.ConfigDataID.bossList[i] + "_Chance");
        }
    }

    /// <summary>
    /// 清楚基础时间
    /// </summary>
    public static void DeleteBaseTime()
    {
        PlayerPrefs.DeleteKey("BaseTime");
    }

}
