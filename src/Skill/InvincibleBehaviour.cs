/*
 * Gives a unit timed invincibility. SetTime must come before StartInvincible, which flags the unit
 * and schedules Recover to clear the flag and remove this component.
 */
using UnityEngine;

namespace Skill{
	public class InvincibleBehaviour : MonoBehaviour {

		private StarStrike_ArmyUnit m_armyUnit;
		private float m_time;

		public void SetTime(float time){
			m_time = time;
		}

		public void StartInvincible(){
			m_armyUnit = GetComponent<StarStrike_ArmyUnit>();
			if(m_armyUnit != null){
				m_armyUnit.m_Is_invincible = true;
				Invoke("Recover",m_time);
			}
		}

		public void Recover(){
			m_armyUnit.m_Is_invincible = false;
			Object.Destroy(this);
		}
		
	}
	
}
