using UnityEngine;

namespace CommonMethods
{
    /// <summary>
    /// 用户鑫币
    /// </summary>
    public static class UserGold
    {
        /// <summary>
        /// 鑫币默认数量
        /// </summary>
        static int defaultCoin = 0;
        /// <summary>
        /// 获取用户的鑫币数量
        /// </summary>
        /// <returns></returns>
        public static int GetCoin()
        {
            // The first read writes the default of 0, so the "coin" key always exists after this
            // call.
            if (!PlayerPrefs.HasKey("coin"))
            {
                PlayerPrefs.SetInt("coin", defaultCoin);
            }
            return PlayerPrefs.GetInt("coin");
        }


        /// <summary>
        /// 保存用户鑫币数量
        /// </summary>
        /// <param name="gold"></param>
        public static void SaveCoin(int gold)
        {
            // No range check, so a negative amount is stored as given.
            PlayerPrefs.SetInt("coin", gold);
        }
    }
}
