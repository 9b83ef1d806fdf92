/*
 * Drives one spawned effect object. It either flies along x toward a point or a moving target, or
 * waits on timers, and then reports to its SkillEffect through MyCallBack before destroying its
 * own game object.
 */
using UnityEngine;
namespace Skill{
	public class EffectBehaviour : MonoBehaviour
    {

        /// <summary>
        /// Lifetime and callback delay used by the parameterless DestroyByTime; they come from the
        /// prefab or are written onto it before spawning.
        /// </summary>
        public float m_time;
        public float m_calltime = 0.1f;
        public float m_speed = 5.0f;

        private Vector3 m_start;
        private Vector3 m_end;
        private GameObject m_endObject;
        private bool m_IsFly;
        private float m_progress;
        private SkillEffect m_skillEffect;
        private Vector3 m_direction;
        // Use this for initialization
        void Start()
        {
        }



        // Update is called once per frame
        void Update()
        {
			if(m_IsFly){

				if(m_endObject != null)
					m_end = m_endObject.transform.position;
				// Moves only along x, at m_speed × 15 units per second, so a speed of 5 gives 75
				// units per second; y and z never change.
				this.transform.Translate(m_direction * m_speed * 15.0f *Time.deltaTime, Space.World);
				//随着飞行过程消失
				if(m_start.x - m_end.x <0){
					if(this.transform.position.x - m_end.x >= 0){
						m_IsFly = false;
						MyCallBack();
						DestroyBySelf();
					}
				}else{
					if(this.transform.position.x - m_end.x <= 0){
							m_IsFly = false;
							MyCallBack();
							DestroyBySelf();
					}
				}
			}
		
		}
		//以下3个函数用于设置配置飞行效果
		public void SetSkillEffect(SkillEffect skillEffect){
			m_skillEffect = skillEffect;
			
		}
		public void SetStartToEnd(Vector3 start,Vector3 end){
			m_start = start;
			m_end = end;
			transform.position = start;
			m_IsFly = true;
			if(m_end.x<m_start.x)
			{
				m_direction = Vector3.left;
			}
			else
			{
				m_direction = Vector3.right;
			}
		}
        public void SetStartToEnd(Vector3 start,GameObject end){
			m_endObject = end;
			m_start = start;
			m_end = end.transform.position;
			transform.position = start;
			m_IsFly = true;
			if(m_end.x<m_start.x)
			{
				m_direction = Vector3.left;
			}
			else
			{
				m_direction = Vector3.right;
			}
        }
		public void DestroyByTime(){
			DestroyByTime(m_time ,m_calltime);
		}
		//以下三个函数用于播放特效后，经过一段时间再销毁对象
        public void DestroyByTime(float time, float call)
        {
            // Invoke finds methods by name, so renaming MyCallBack or DestroyBySelf silently stops
            // these timers.
            Invoke("MyCallBack", call);
            Invoke("DestroyBySelf", time);

        }
        public void DestroyByTime(float time)
        {
            Invoke("DestroyBySelf", time);
        }
        private void MyCallBack()
        {
            if (m_skillEffect != null)
            {
                m_skillEffect.CallBack();
            }
        }
        private void DestroyBySelf()
        {
            GameObject.Destroy(gameObject);
        }
    }
}
