/*
 * Loads one skill's settings by id from UserFile.Instance's skill table and exposes them through
 * getters. The constructor reads every column at once, so values stay fixed for the object's life.
 * Numeric columns go through int.Parse or float.Parse, which throw on a non-numeric entry.
 * Equipped asks for the slotted skill id plus its level minus one, so id 1001 at level 3 loads row
 * 1003.
 */
using UnityEngine;

namespace Skill
{	
	public class SkillMsg
	{
		private string m_ID;
		private int m_UnlockGrade;
		private float m_CDTime;
		private string m_Name;
		private string m_Action;
		private int m_Distance;
		private int m_Scope;
		private int m_Range;
		private bool m_Far;
		private int m_Type;
		private int m_Damage;
		private float m_Parameter1;
		private float m_Parameter2;
		private string m_AttackEffect;
		private string m_FlyEffect;
		private string m_HitEffect;
		private bool m_LimitMove;
		private string m_Description;
		private string m_Damage2;
		
		public SkillMsg(string id)
		{
			m_ID=id;
			m_UnlockGrade=int.Parse(UserFile.Instance.ReadString(m_ID,"UnlockGrade", UserFile.Instance.m_hasSkillDicContent));
			m_CDTime=float.Parse(UserFile.Instance.ReadString(m_ID,"CDTime", UserFile.Instance.m_hasSkillDicContent));
			m_Name=UserFile.Instance.ReadString(m_ID,"SkillName", UserFile.Instance.m_hasSkillDicContent);
			// Action 0 maps to Attack1 and any other number maps to Attack2.
			if(int.Parse(UserFile.Instance.ReadString(m_ID,"Action", UserFile.Instance.m_hasSkillDicContent)) == 0)
			{
				m_Action="Attack1";
			}
			else
			{
				m_Action="Attack2";
			}
			m_Distance=int.Parse(UserFile.Instance.ReadString(m_ID,"Distance", UserFile.Instance.m_hasSkillDicContent));
		
			m_Range=int.Parse(UserFile.Instance.ReadString(m_ID,"HitRange", UserFile.Instance.m_hasSkillDicContent));
			// Only an exact 1 sets m_Far; 0 or any other number leaves it false.
			if(int.Parse(UserFile.Instance.ReadString(m_ID,"HitFar", UserFile.Instance.m_hasSkillDicContent)) == 1)
			{
				m_Far=true;
			}
			else
			{
				m_Far=false;
			}
			
			m_Type=int.Parse(UserFile.Instance.ReadString(m_ID,"SkillType", UserFile.Instance.m_hasSkillDicContent));
			
			m_Damage=int.Parse(UserFile.Instance.ReadString(m_ID,"Image", UserFile.Instance.m_hasSkillDicContent));
			// m_Damage2 stays the string SkillUpgrade returns, while m_Damage is parsed as an int.
			m_Damage2=SkillUpgrade.GetValue(m_ID);
			m_Parameter1=float.Parse(UserFile.Instance.ReadString(m_ID,"Parameter1", UserFile.Instance.m_hasSkillDicContent));
			m_Parameter2=float.Parse(UserFile.Instance.ReadString(m_ID,"Parameter2", UserFile.Instance.m_hasSkillDicContent));
			
			m_AttackEffect=UserFile.Instance.ReadString(m_ID,"AttackEffect", UserFile.Instance.m_hasSkillDicContent);
			m_FlyEffect=UserFile.Instance.ReadString(m_ID,"FlyEffect", UserFile.Instance.m_hasSkillDicContent);
			m_HitEffect=UserFile.Instance.ReadString(m_ID,"HitEffect", UserFile.Instance.m_hasSkillDicContent);
			
			// The comparison is case-sensitive, so only the exact text TRUE enables it.
			if(UserFile.Instance.ReadString(m_ID,"LimitMove", UserFile.Instance.m_hasSkillDicContent).Equals("TRUE"))
			{
				m_LimitMove=true;
			}
			else
			{
				m_LimitMove=false;
			}
			
			m_Description=UserFile.Instance.ReadString(m_ID,"Description", UserFile.Instance.m_hasSkillDicContent);
			
		}
		
		public string GetID()
		{
			return m_ID;
		}

		public int GetUnlockGrade()
		{
			return m_UnlockGrade;
		}
		
		public float GetCDTime()
		{
			return m_CDTime;
		}

		public string GetName()
		{
			return m_Name;
		}

		public string GetAction()
		{
			return m_Action;
		}

		public int GetDistance()
		{
			return m_Distance;
		}

		public int GetRange()
		{
			return m_Range;
		}

		public bool GetIsFar()
		{
			return m_Far;
		}
		
		public int GetSkillType()
		{
			return m_Type;
		}

		public int GetDamage()
		{
			return m_Damage;
		}
		
		public string GetDamage2()
		{
			return m_Damage2;
		}
		
		public float GetParameter1()
		{
			return m_Parameter1;
		}

		public float GetParameter2()
		{
			return m_Parameter2;
		}

		public string GetAttackEffect()
		{
			return m_AttackEffect;
		}

		public string GetFlyEffect()
		{
			return m_FlyEffect;
		}

		public string GetHitEffect()
		{
			return m_HitEffect;
		}
		
		public bool GetLimitMove()
		{
			return m_LimitMove;
		}
		
		public string GetDescription()
		{
			return m_Description;
		}
	}
}
