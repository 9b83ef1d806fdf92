/*
 * Static helpers for equipment upgrades: linear formulas give stat, gold and material totals for a
 * level, while other helpers read per-ID keyword values through UserFile, map type codes to enums
 * and icon names, step rank tiers and fade a material. GetStaffAttackAttri and GetMaskBloodAttri
 * tie these together by reading the current level from Equipment and the base and per-level
 * increment from the row keyed by the type's integer value.
 */
using System;
using System.Collections.Generic;
using EnumController;
using System.Collections;
using UnityEngine;

namespace UserUp
{
	public static class UserUpGrade
	{
		/// <summary>
		/// 获取对应等级的装备属性的血量
		/// </summary>
		/// <param name="level"></param>
		/// <param name="bloodBase"></param>
		/// <param name="bloodCorrect"></param>
		/// <returns></returns>
		public static int GetEquipmentBloodAttri(int level, int bloodBase, int bloodCorrect)
		{
			//计算利用公式获取的血量
			return bloodBase + bloodCorrect * (level - 1);
		}


		/// <summary>
		/// 获取对应装备等级的装备攻击力
		/// </summary>
		/// <param name="level"></param>
		/// <param name="attackBase"></param>
		/// <param name="attackCorrect"></param>
		/// <returns></returns>
		public static int GetEquipmentAttackAttri(int level, int attackBase, int attackCorrect)
		{
			//计算对应层级的装备攻击力
			return attackBase + attackCorrect * (level - 1);
		}


		/// <summary>
		/// 升级装备需要的总价格
		/// </summary>
		/// <param name="level"></param>
		/// <param name="upgradeUseMoneyBase"></param>
		/// <param name="upgradeUseMoneyCorrect"></param>
		/// <returns></returns>
		public static int GetTotalGoldForUpGrade(int level, int upgradeUseMoneyBase, int upgradeUseMoneyCorrect)
		{
			//计算总的花费
			return upgradeUseMoneyBase + upgradeUseMoneyCorrect * (level - 1);
		}


		/// <summary>
		/// 升级需要的总材料，公式是 = 基础 + 增加值 * （N-1）
		/// </summary>
		/// <param name="level"></param>
		/// <param name="baseNum"></param>
		/// <param name="correctNum"></param>
		/// <returns></returns>
		public static int GetTotalMaterialsForUpGrade(int level, int baseNum, int correctNum)
		{
			// Uses the same linear rule as the stat and gold helpers: level 1 gives the base and
			// each further level adds one increment, e.g. base 5, increment 2, level 4 gives 5 +
			// 2*3 = 11.
			return baseNum + correctNum * (level - 1);
		}


		/// <summary>
		/// 字符数组转list
		/// </summary>
		/// <param name="iEnum"></param>
		/// <returns></returns>
		public static List<T> StringArrayToIList<T>(IEnumerable<T> iEnum)
		{
			List<T> arr = new List<T>();
			// A null input yields an empty list rather than null, so callers can iterate without
			// checking.
			if (iEnum != null)
			{
				foreach (T s in iEnum)
				{
					arr.Add(s);
				}
			}

			return arr;
		}


		/// <summary>
		/// 获取目前某类装备中最大装备等级
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static int GetCurrentEquipmentMaxLevel(EquipmentType type)
		{
			int maxLevel = 0;
			// Types other than Mask and Staff fall through and report 0.
			if (type == EquipmentType.Mask)
			{
			 
				maxLevel = Equipment.Mask.GetMaxLevel();
			}
			else if (type == EquipmentType.Staff)
			{
				
				maxLevel = Equipment.Staff.GetMaxLevel();
			}
			return maxLevel;
		}



		/// <summary>
		/// 读取某ID某关键词的值并按分隔符拆分为列表
		/// </summary>
		/// <param name="gameID"></param>
		/// <param name="keyWord"></param>
		/// <returns></returns>
        public static List<string> ConvertToIList(string gameID, string keyWord)
        {
            List<string> newList = new List<string>();//新建一个列表
            string str = UserFile.Instance.ReadString(gameID, keyWord, UserFile.Instance.m_hasRoleDicContent);

			// A null or empty value leaves the list empty instead of splitting into a single empty
			// entry.
			if (!string.IsNullOrEmpty(str))
			{

				// ASCII and full-width commas and semicolons all count as separators; empty
				// entries are kept, so "1,,2" gives three items with an empty middle one.
				string[] arr = str.Split(new char[] { ',', '，', ';', '；' });
				newList = StringArrayToIList<string>(arr);

			}
            return newList;
        }


        /// <summary>
        /// 获得某个ID 的某个关键词的值
        /// </summary>
        /// <param name="gameID"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public static int GetValue(string gameID, string keyWord)
        {
            int value = 0;
            // TryParse leaves value at 0 when the string is missing, empty or not an integer, so
            // such keys read as 0 rather than throwing.
            int.TryParse(UserFile.Instance.ReadString(gameID, keyWord, UserFile.Instance.m_hasRoleDicContent), out value);
            return value;
        }






        /// <summary>
		/// 根据装备等级获取下标
		/// </summary>
		/// <param name="maxLevel"></param>
		/// <returns></returns>
		public static int GetIndexByUserMaxLevel(int maxLevel)
		{
			int result = 0;
			// Maps level caps in steps of five from 20 to 55 onto indices 0 to 7, i.e. (maxLevel -
			// 20) / 5; e.g. 35 gives 3. Any other value, including an in-between level such as 22,
			// throws.
			switch (maxLevel)
			{
				case 20:
					result = 0;
					break;
				case 25:
					result = 1;
					break;
				case 30:
					result = 2;
					break;
				case 35:
					result = 3;

					break;
				case 40:
					result = 4;
					break;
				case 45:
					result = 5;
					break;
				case 50:
					result = 6;
					break;

				case 55:
					result = 7;
					break;
				default:
                    throw new Exception("获取装备进阶下标异常！");
			}

			return result;
		}


        /// <summary>
        /// 获得等阶图集的下一等阶 
        /// </summary>
        /// <param name="rank"></param>
        /// <returns></returns>
		public static EquipMentRankUpLine GetTheNextEquipMentRankUpLine(EquipMentRankUpLine rank)
		{

			EquipMentRankUpLine tmpRank;
			// Walks the tier chain White, Green, Green1 to Green3, Blue, Blue1 to Blue3 one step
			// per call; any rank outside this chain throws.
			if (rank == EquipMentRankUpLine.White)
			{
				tmpRank = EquipMentRankUpLine.Green;
			}

            else if (rank == EquipMentRankUpLine.Green)
            {
                tmpRank = EquipMentRankUpLine.Green1;
            }
            else if (rank == EquipMentRankUpLine.Green1)
            {
                tmpRank = EquipMentRankUpLine.Green2;
            }
            else if (rank == EquipMentRankUpLine.Green2)
            {
                tmpRank = EquipMentRankUpLine.Green3;
            }

            else if (rank == EquipMentRankUpLine.Green3)
            {
                tmpRank = EquipMentRankUpLine.Blue;
            }
            else if (rank == EquipMentRankUpLine.Blue)
            {
                tmpRank = EquipMentRankUpLine.Blue1;
            }
            else if (rank == EquipMentRankUpLine.Blue1)
            {
                tmpRank = EquipMentRankUpLine.Blue2;
            }


            else if (rank == EquipMentRankUpLine.Blue2)
            {
                tmpRank = EquipMentRankUpLine.Blue3;
            }
            else if (rank == EquipMentRankUpLine.Blue3)
            {
                // Blue3 is the last tier and returns itself, so repeated calls stop there.
                tmpRank = EquipMentRankUpLine.Blue3;
            }
			else
			{
				throw new Exception("不存在该等阶！");
			}
			
                return tmpRank;
		}


		public static IEnumerator FadeOut(Material material)
		{
			// Alpha counts down from 255 whatever the material's starting alpha, one unit per
			// frame, so a full fade run as a coroutine takes 256 frames.
			int alpha = 255;
			// The loop ends once the colour's alpha reaches 0; if it starts at 0, nothing changes.
			while (material.color.a > 0)
			{

				material.color = new Color(material.color.r, material.color.g, material.color.b, alpha / 255f);
				alpha--;
				yield return null;
			}
		}




		/// <summary>
		/// 获取装备的类型
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static EquipmentType GetEquipmentTypeByValue(string value)
		{
			// Only the strings "0" and "1" are recognised; null, empty or any other value throws.
			if (!string.IsNullOrEmpty(value))
			{

				if (value.Equals("0"))
				{
					return EquipmentType.Mask;
				}
				else if (value.Equals("1"))
				{
					return EquipmentType.Staff;
				}
			}
            throw new Exception("不存在该装备！");
		}



		/// <summary>
		/// 获得装备Icon名称
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>

		public static string GetQuipmentIconName(EquipmentType type)
		{
			//根据装备类型
			string name = string.Empty;
			// Types without an icon mapping get an empty string.
			if (type == EquipmentType.Staff)
			{
				name = "staff";

			}
			else if (type == EquipmentType.Mask)
			{ 
				name = "mask";
			}
			return name;
		}






        /// <summary>
        /// 计算当前法杖攻击力
        /// </summary>
        /// <returns></returns>
        public static int GetStaffAttackAttri()
        {
            int staffLevel = Equipment.Staff.GetLevel();
            // GetValue is given the enum's integer as text, so the staff's row is looked up by its
            // numeric type code; missing keys read as 0.
            int attackBase = UserUpGrade.GetValue(((int)EquipmentType.Staff).ToString(), "AttackBase");
            int attackCorrect = UserUpGrade.GetValue(((int)EquipmentType.Staff).ToString(), "AttackCorrect");
            //根据获得升级后的攻击力
            return attackBase + attackCorrect * (staffLevel - 1);

        }

        /// <summary>
        /// 计算当前面具血量
        /// </summary>
        /// <returns></returns>
        public static int GetMaskBloodAttri()
        {
            int maskLevel = Equipment.Mask.GetLevel();
            int bloodBase = UserUpGrade.GetValue(((int)EquipmentType.Mask).ToString(), "BloodBase");
            int bloodCorrect = UserUpGrade.GetValue(((int)EquipmentType.Mask).ToString(), "BloodCorrect");
            // Uses the same formula as GetEquipmentBloodAttri; e.g. base 100, increment 20, mask
            // level 3 gives 100 + 20*2 = 140.
            return bloodBase + bloodCorrect * (maskLevel - 1);
        }




	}
}
