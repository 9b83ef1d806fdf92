/*
 * Skill effect that calls SkillUnfreeze on a living target's own skill, which passes that skill's
 * configured cooldown to its timer.
 */
using UnityEngine;

namespace Skill{
	public class Unfreeze : SkillDispose {

		private string m_effect;

		public Unfreeze(SkillMsg msg){			
			m_effect = msg.GetHitEffect();
		}
		
		public void Dispose(GameObject gobj){
			if(gobj==null)
				return;          
			StarStrike_ArmyUnit unit = gobj.GetComponent<StarStrike_ArmyUnit>(); 
			if(unit == null || unit.currentLife <= 0) return;

			unit.m_objSkill.SkillUnfreeze();
		}

		public void Dispose(GameObject gobj,GameObject releaser){

		}
		
	
	}
	
}
