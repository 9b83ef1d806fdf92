/*
 * Freeze skill effect: puts a fresh LimitBehaviour on a living target for the duration in
 * parameter 1 and shows the hit effect for that same duration.
 */
using UnityEngine;

namespace Skill{
	//冻结单位
	public class LimitAction : SkillDispose {
		
		private float m_limitTime;
		private string m_effect;
		
		public LimitAction(SkillMsg msg){
			m_limitTime = msg.GetParameter1();
			m_effect = msg.GetHitEffect();
		}
		
		public void Dispose(GameObject gobj){
			if(gobj==null)
				return;          
			StarStrike_ArmyUnit unit = gobj.GetComponent<StarStrike_ArmyUnit>(); 
			if(unit == null || unit.currentLife <= 0) return;
			
			// The existing LimitBehaviour is removed first, so a repeat freeze replaces it instead
			// of adding a second component.
			if(gobj.GetComponent<LimitBehaviour>()!=null){
				Object.Destroy(gobj.GetComponent<LimitBehaviour>());
			}
			LimitBehaviour limit = gobj.AddComponent<LimitBehaviour>();
			limit.SetLimitTime(m_limitTime);
			limit.Limit();          
			
			GameObject effect = Resources.Load(m_effect) as GameObject;
			if(effect != null){
				SkillEffect.PlayHitEffectByGameObject(effect, gobj, m_limitTime);
			}else{
				Debug.LogError("No have " + m_effect);
			}
		}

		public void Dispose(GameObject gobj,GameObject releaser){

		}
	
	}
	
}
