/*
 * Healing skill effect: gives a living target back a percentage of its max life, taken from
 * parameter 1, plays the hit effect on it and spawns a floating number parented to it.
 */
using UnityEngine;

namespace Skill{
	//回血技能
	public class Recover : SkillDispose {
		
		private int m_healPercent;
		private string m_effect;
		
		public Recover(SkillMsg msg){
			m_healPercent = (int)msg.GetParameter1();
			m_effect = msg.GetHitEffect();
		}
		
		public void Dispose(GameObject gobj){
			if(gobj==null)
				return;          
			StarStrike_ArmyUnit unit = gobj.GetComponent<StarStrike_ArmyUnit>(); 
			if(unit == null || unit.currentLife <= 0) return;
			// The heal is a percentage of max life, for example m_healPercent 20 and maxLife 350 gives
			// 70.
			int heal = Mathf.RoundToInt( 0.01f * m_healPercent * unit.maxLife );
			// The heal is capped at the missing life: with 320 of 350 life and a heal of 70, only
			// 30 is restored, but the floating number still shows 70.
			if( unit.currentLife + heal > unit.maxLife ){
				unit.HealDamage(unit.maxLife - unit.currentLife);
			}else{
				unit.HealDamage( heal);
			}

			GameObject effect = Resources.Load(m_effect) as GameObject;
			if(effect != null){
				SkillEffect.PlayHitEffectByGameObject(effect, gobj);
			}else{
				Debug.LogError("No have " + m_effect);
			}

			GameObject healNumber = Object.Instantiate(Resources.Load("RecoverValue"),GameElement.GetElement.GetCenter(gobj),Quaternion.identity) as GameObject;
			healNumber.GetComponent<RecoverEffect>().SetCover(heal);
            healNumber.transform.parent = gobj.transform;
		}

		public void Dispose(GameObject gobj,GameObject releaser){

		}
		
	
	}
	
}
