/*
 * Keeps the player's energy count in PlayerPrefs under the key "IceCream", seeding it with
 * defaultVal the first time it is read and refusing negative values on save.
 */
using System;
using UnityEngine;

namespace UsePowerNS
{
    /// <summary>
    /// 保存用户体力的类
    /// </summary>
    public static class UserPower
    {
        /// <summary>
        /// 用户冰淇淋默认值
        /// </summary>
        public static int defaultVal = 100;

        /// <summary>
        /// 冰淇淋购买价格
        /// </summary>
        public static int buyCost = 1000;

        /// <summary>
        /// 上次恢复体力时最后的时间
        /// </summary>
        private static string lastTime = string.Empty;

        /// <summary>
        /// 保存用户体力值
        /// </summary>
        /// <param name="userPower"></param>
        public static void SetUserPower(int userPower)
        {
            // Negative values throw before anything is written, so any value saved through here is
            // non-negative.
            if (userPower < 0)
            {
                throw new Exception("体力不能为负值！");
            }

            PlayerPrefs.SetInt("IceCream", userPower);
        }

        /// <summary>
        /// 获得用户体力值
        /// </summary>
        /// <returns></returns>
        public static int GetUserPower()
        {
            // The first read seeds the default, so a fresh install reports 100.
            if (!PlayerPrefs.HasKey("IceCream"))
            {
                SetUserPower(defaultVal);
            }
            return PlayerPrefs.GetInt("IceCream");
        }
    }
}
