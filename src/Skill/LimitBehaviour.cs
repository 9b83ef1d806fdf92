/*
 * Holds a unit in place. Limit records the current position and pauses the unit, Update snaps the
 * transform back every frame, and after the time given to SetLimitTime, ContinueMove unpauses the
 * unit and removes this component.
 */
using UnityEngine;

namespace Skill{
	public class LimitBehaviour : MonoBehaviour {
		
		private StarStrike_ArmyUnit m_armyUnit;
		private float m_time;

		public void SetLimitTime(float time){
			m_time = time;
		}

		public void Limit(){
			m_armyUnit = GetComponent<StarStrike_ArmyUnit>();
			m_limitPosition = transform.position;
			
			if(m_armyUnit != null){
				m_armyUnit.m_Is_pause = true;
				Invoke("ContinueMove",m_time);
			}
		}

		private Vector3 m_limitPosition;

		private void Update(){
			transform.position = m_limitPosition;
		}
		
		private void ContinueMove(){
			m_armyUnit.m_Is_pause = false;
			Object.Destroy(this);
		}
	}
	
}
