/*
 * Holds fixed level and boss ID tables that callers test with Contains or IndexOf to decide what a
 * finished level awards. Boss IDs appear both in the easy and hard difficulty lists and in the
 * reward-type lists; these sets overlap, so one boss can fall in several. normalIdList keeps its
 * sixty entries in order, and SuccessController turns an entry's index into the next game level.
 */
using System.Collections.Generic;

namespace ConfigData
{
    /// <summary>
    /// 配置文件的ID
    /// </summary>
    public static class ConfigDataID
    {
        /// <summary>
        /// 简单Boss的ID
        /// </summary>
        public static IList<int> easyBossIDList = new List<int>()
    {
        2002001,2002002,2002003,2002004
    };
        /// <summary>
        /// 困难Boss的ID
        /// </summary>
        public static IList<int> hardBossIDList = new List<int>()
    {
        2002005,2002006,2002007,2002008
    };
        /// <summary>
        /// 关卡是金币Boss
        /// </summary>
        public static IList<int> BossIDForCoin = new List<int>()
    {
         2002001,2002005
    };
        /// <summary>
        /// 关卡是金币Boss
        /// </summary>
        public static IList<int> BossIDForCoinSmaller = new List<int>()
    {
         2002001
    };
        /// <summary>
        /// 关卡是金币Boss
        /// </summary>
        public static IList<int> BossIDForCoinLarge = new List<int>()
    {
         2002005
    };
        /// <summary>
        /// 关卡是普通升级材料Boss
        /// </summary>
        public static IList<int> BossIDForUpGradeMaterial = new List<int>()
    {
         2002002,2002006
    };
        /// <summary>
        /// 关卡是进阶材料Boss
        /// </summary>
        public static IList<int> BossIDForAdvancedMaterial = new List<int>()
    {
         2002003,2002004,2002007,2002008
    };
        /// <summary>
        /// 所有Boss的ID
        /// </summary>
        public static List<int> bossList = new List<int>();
        /// <summary>
        /// 普通关卡ID
        /// </summary>
        public static IList<int> normalIdList = new List<int>()
        {
            2001001,2001002,2001003,2001004,2001005,2001006,2001007,2001008,2001009,2001010,
            2001011,2001012,2001013,2001014,2001015,2001016,2001017,2001018,2001019,2001020,
            2001021,2001022,2001023,2001024,2001025,2001026,2001027,2001028,2001029,2001030,
            2001031,2001032,2001033,2001034,2001035,2001036,2001037,2001038,2001039,2001040,
            2001041,2001042,2001043,2001044,2001045,2001046,2001047,2001048,2001049,2001050,
            2001051,2001052,2001053,2001054,2001055,2001056,2001057,2001058,2001059,2001060
        };
        /// <summary>
        /// Static field initializers run before this body, so both source lists are already filled
        /// when AddRange runs. The body runs once, before the class is first used, leaving bossList
        /// with eight IDs, easy ones first.
        /// </summary>
        static ConfigDataID()
        {
            bossList.AddRange(easyBossIDList);
            bossList.AddRange(hardBossIDList);
        }
    }
}
