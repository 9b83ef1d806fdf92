/*
 * Tracks a cooldown with Time.time. m_lastTime starts at infinity, so IsOK is false until LoadTime
 * or SetLastTime runs. SetCDTime(t) makes IsOK(t) true at once.
 */
using UnityEngine;

namespace Skill
{
	public class SkillTime
	{
		private float m_lastTime=float.PositiveInfinity;
		
		public SkillTime()
		{
		}
		
		public bool IsOK(float time)
		{
			if(Time.time-m_lastTime >= time)
			{
				return true;
			}
			return false;
		}

		public void LoadTime()
		{
			if(m_lastTime.Equals(float.PositiveInfinity))
			{
				m_lastTime=Time.time;
			}
		}
		
		public void SetLastTime()
		{
			m_lastTime=Time.time;
		}
		
		public void SetCDTime(float time)
		{
			m_lastTime=Time.time-time;
		}
	}
}
