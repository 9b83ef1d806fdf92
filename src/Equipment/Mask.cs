/*
 * Persists the mask's level and max level in PlayerPrefs (maskLevel, maskRank).
 */
using UnityEngine;

namespace Equipment
{
	public static class Mask
	{
		public static int defaultLevel = 1;
		
		public static int GetLevel()
		{
			// An unset level is saved as defaultLevel, 1, on first read.
			if (!PlayerPrefs.HasKey("maskLevel"))
			{
                PlayerPrefs.SetInt("maskLevel",defaultLevel);
			}
			return PlayerPrefs.GetInt("maskLevel");
		}
		
		public static void SaveLevel(int level)
		{
            PlayerPrefs.SetInt("maskLevel", level);
		}
		
		public static int GetMaxLevel()
		{
			// Floors the max at 20: after SaveMaxLevel(10) this rewrites and returns 20.
			if (!PlayerPrefs.HasKey("maskRank")||PlayerPrefs.GetInt("maskRank")<20)
			{
                PlayerPrefs.SetInt("maskRank", 20);
			}
			return PlayerPrefs.GetInt("maskRank");
		}
		
		public static void SaveMaxLevel(int rank)
		{
            PlayerPrefs.SetInt("maskRank", rank);
		}
	}
}
