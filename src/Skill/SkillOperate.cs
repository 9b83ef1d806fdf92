/*
 * Pairs a SkillFindTarget with a SkillDispose behind two getters; the constructor takes skill
 * settings and a releaser.
 */
using UnityEngine;

namespace Skill
{
	public class SkillOperate
	{
		private SkillFindTarget m_skf;		
		private SkillDispose m_skd;
		
		public SkillOperate(int type,bool isfar,int distance,int range,GameObject releaser)
		{			
		}
		
		public SkillFindTarget GetFindTarget()
		{
			return m_skf;
		}
		
		public SkillDispose GetDispose()
		{
			return m_skd;
		}
	}
}
