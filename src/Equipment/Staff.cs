/*
 * Uses the same PlayerPrefs scheme as Mask, under staffLevel and staffRank.
 */
using UnityEngine;

namespace Equipment
{
	public class Staff
	{
		public static int defaultLevel = 1;
		
		public static int GetLevel ()
		{
			// An unset level is saved as defaultLevel, 1, before reading.
			if (!PlayerPrefs.HasKey ("staffLevel")) {
				PlayerPrefs.SetInt ("staffLevel", defaultLevel);
			}
			return PlayerPrefs.GetInt ("staffLevel");
		}
		
		public static void SaveLevel (int level)
		{
			PlayerPrefs.SetInt ("staffLevel", level);
		}
		
		public static int GetMaxLevel ()
		{
			// A missing or sub-20 max is rewritten as 20, so this never returns less.
			if (!PlayerPrefs.HasKey ("staffRank") || PlayerPrefs.GetInt ("staffRank") < 20) {
				PlayerPrefs.SetInt ("staffRank", 20);
			}
			return PlayerPrefs.GetInt ("staffRank");
		}
		
		public static void SaveMaxLevel (int rank)
		{
			PlayerPrefs.SetInt ("staffRank", rank);
		}
	}
}
