/*
 * Test driver: holding A loads skill 90002001 and holding B releases it, every frame, for this
 * object.
 */
using UnityEngine;
namespace Skill{
	public class SkillCtrl : MonoBehaviour {
		
		public SkillBase m_skb;
		
		void Start () {
			m_skb = new SkillBase("90002001",gameObject);
			
		}
		void Update () 
		{
			if(Input.GetKey(KeyCode.A)){
				m_skb.SkillLoad();
			}
			if(Input.GetKey(KeyCode.B)){
				m_skb.SkillRelease();
			}
			
		}

		
	}
	
}
