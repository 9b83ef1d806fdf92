using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用户档案: the player's profile on the scene object "UserProfile". Every value lives in
/// PlayerPrefs, so a detached instance (new UserProfileManager()) reads the same profile.
/// </summary>
public class UserProfileManager : MonoBehaviour
{
    /// <summary>
    /// Team slots are kept as "slot{i}_id/_price/_cooldown/_mark" (i 0..4) and special attacks as
    /// "sp_slot{i}_id/_mark/_cooldown", the keys CallBuddy and SkillEquipMsg use.
    /// </summary>
    private static string[] armyKeys = { "id", "price", "cooldown", "mark" };
    private static string[] spAttackKeys = { "id", "mark", "cooldown" };
    private const int armySlotCount = 5;

    /// <summary>
    /// 体力: full stamina, and one point comes back every fixedTime seconds of real time.
    /// </summary>
    private const int fullIceCream = 100;
    private const long fixedTime = 60 * 5;

    /// <summary>
    /// 补满体力所需鑫币
    /// </summary>
    public static int AddEnergyNeedGold = UsePowerNS.UserPower.buyCost;

    /// <summary>
    /// VIP state, kept under the "M_bIsVip" key that InitMainInterface seeds.
    /// </summary>
    public static bool M_bIsVip
    {
        get { return PlayerPrefs.GetInt("M_bIsVip") == 1; }
        set { PlayerPrefs.SetInt("M_bIsVip", value ? 1 : 0); }
    }

    void Awake()
    {
        // Every scene finds "UserProfile", so the title's object is kept.
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        GetIceCreamSecondsLeft();
    }

    #region 体力
    /// <summary>
    /// Adds the points earned since "IceCreamTime" and returns the seconds until the next one.
    /// The timer starts when stamina drops below full and is cleared once it is full again.
    /// </summary>
    private static long GetIceCreamSecondsLeft()
    {
        long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        int iceCream = UsePowerNS.UserPower.GetUserPower();
        if (iceCream >= fullIceCream)
        {
            if (PlayerPrefs.HasKey("IceCreamTime"))
            {
                PlayerPrefs.DeleteKey("IceCreamTime");
            }
            return fixedTime;
        }
        if (!PlayerPrefs.HasKey("IceCreamTime"))
        {
            PlayerPrefs.SetString("IceCreamTime", now.ToString());
        }
        long last = long.Parse(PlayerPrefs.GetString("IceCreamTime"));
        long points = (now - last) / fixedTime;
        if (points > 0)
        {
            iceCream = (int)Math.Min(fullIceCream, iceCream + points);
            PlayerPrefs.SetInt("IceCream", iceCream);
            last += points * fixedTime;
            PlayerPrefs.SetString("IceCreamTime", last.ToString());
        }
        return fixedTime - (now - last);
    }

    /// <summary>
    /// 距下一点体力的倒计时, as "mm : ss".
    /// </summary>
    public static string GetCountDownTime()
    {
        long left = GetIceCreamSecondsLeft();
        return string.Format("{0:00} : {1:00}", left / 60, left % 60);
    }
    #endregion

    #region VIP与失败标记
    /// <summary>
    /// 1 once the same-day VIP bonus of boss chances has been given.
    /// </summary>
    public static int GetIsVip()
    {
        return PlayerPrefs.GetInt("IsVip");
    }

    public static void SetIsVip()
    {
        PlayerPrefs.SetInt("IsVip", 1);
    }

    public static void DeleteIsVip()
    {
        PlayerPrefs.DeleteKey("IsVip");
    }

    /// <summary>
    /// 1 once the same-day VIP bonus of mop-up times has been given.
    /// </summary>
    public static int GetVipForMopUp()
    {
        return PlayerPrefs.GetInt("VipForMopUp");
    }

    public static void SetVipForMopUp()
    {
        PlayerPrefs.SetInt("VipForMopUp", 1);
    }

    public static void DeleteVipForMopUp()
    {
        PlayerPrefs.DeleteKey("VipForMopUp");
    }

    /// <summary>
    /// 1 when the last battle was lost.
    /// </summary>
    public static int GetLose()
    {
        return PlayerPrefs.GetInt("Lose");
    }

    public static void SetLose(int lose)
    {
        PlayerPrefs.SetInt("Lose", lose);
    }
    #endregion

    #region 关卡
    /// <summary>
    /// 已解锁的最大关卡; a new player starts at 1, which is written so direct readers see it too.
    /// </summary>
    public int getGameLevel()
    {
        if (!PlayerPrefs.HasKey("gameLevel"))
        {
            PlayerPrefs.SetInt("gameLevel", 1);
        }
        return PlayerPrefs.GetInt("gameLevel");
    }

    public void setGameLevel(int level)
    {
        PlayerPrefs.SetInt("gameLevel", level);
    }

    /// <summary>
    /// 当前关卡ID; a new player plays the first normal level.
    /// </summary>
    public string getGameID()
    {
        if (!PlayerPrefs.HasKey("gameID"))
        {
            PlayerPrefs.SetString("gameID", ConfigData.ConfigDataID.normalIdList[0].ToString());
        }
        return PlayerPrefs.GetString("gameID");
    }

    public void setGameID(string id)
    {
        PlayerPrefs.SetString("gameID", id);
    }

    public int getMaxLevel()
    {
        return ConfigData.ConfigDataID.normalIdList.Count;
    }

    /// <summary>
    /// 新手引导步骤, saved by GuideInstance; it starts at 1.
    /// </summary>
    public int getGuideStep()
    {
        if (!PlayerPrefs.HasKey("GuideStep"))
        {
            return 1;
        }
        return PlayerPrefs.GetInt("GuideStep");
    }
    #endregion

    public string getLangCode()
    {
        return "zh-Hans";
    }

    public void addCoin(int coin)
    {
        CommonMethods.UserGold.SaveCoin(CommonMethods.UserGold.GetCoin() + coin);
    }

    #region 军团与技能
    /// <summary>
    /// 已选军团: five slots, an empty slot has an empty "id".
    /// </summary>
    public ArrayList getSelectedArmy()
    {
        return ReadSlots("slot", armySlotCount, armyKeys);
    }

    public void setSelectedArmy(ArrayList army)
    {
        for (int i = 0; i < army.Count; i++)
        {
            Dictionary<string, string> slot = (Dictionary<string, string>)army[i];
            foreach (string key in armyKeys)
            {
                PlayerPrefs.SetString("slot" + i + "_" + key, slot[key]);
            }
        }
    }

    /// <summary>
    /// 已装备技能, one entry per special attack slot.
    /// </summary>
    public ArrayList getSelectedSpecialAttack()
    {
        return ReadSlots("sp_slot", getTotalSpAttackSlot(), spAttackKeys);
    }

    /// <summary>
    /// 技能槽数量: three until more are bought.
    /// </summary>
    public int getTotalSpAttackSlot()
    {
        if (!PlayerPrefs.HasKey("TotalSpAttackSlot"))
        {
            return 3;
        }
        return PlayerPrefs.GetInt("TotalSpAttackSlot");
    }

    public void setTotalSpAttackSlot(int count)
    {
        PlayerPrefs.SetInt("TotalSpAttackSlot", count);
    }

    private static ArrayList ReadSlots(string prefix, int count, string[] keys)
    {
        ArrayList slots = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            Dictionary<string, string> slot = new Dictionary<string, string>();
            foreach (string key in keys)
            {
                slot[key] = PlayerPrefs.GetString(prefix + i + "_" + key);
            }
            slots.Add(slot);
        }
        return slots;
    }
    #endregion

    /// <summary>
    /// 重置用户档案: clears every key this profile keeps.
    /// </summary>
    public void resetGameData()
    {
        foreach (string key in new string[] { "gameLevel", "gameID", "GuideStep", "coin", "IceCreamTime", "Lose", "TotalSpAttackSlot" })
        {
            PlayerPrefs.DeleteKey(key);
        }
        for (int i = 0; i < armySlotCount; i++)
        {
            foreach (string key in armyKeys)
            {
                PlayerPrefs.DeleteKey("slot" + i + "_" + key);
            }
            foreach (string key in spAttackKeys)
            {
                PlayerPrefs.DeleteKey("sp_slot" + i + "_" + key);
            }
        }
    }
}
