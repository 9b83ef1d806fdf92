/*
 * Spawns a skill's effect prefabs and keeps the stage that SkillBase reads. Each instance spawned
 * by the private methods gets this object as its callback target. When its EffectBehaviour timer
 * fires or its flight ends, CallBack moves the owning SkillBase on according to the stage at that
 * moment. The public Play methods set the stage before spawning so the callback sees it. The
 * static hit helpers attach no callback, so they never move a skill on.
 */
using UnityEngine;
using GameElement;

namespace Skill{
	public class SkillEffect{
		private bool m_IsPlay;
		private bool m_Isfly;
		private SkillBase m_skb;
		private EffectState m_effectState;
		public SkillEffect(SkillBase skb){
			m_skb = skb;
			
		}
		
		public EffectState GetEffectState(){
			return m_effectState;
		}
		public void SetEffectState(EffectState state){
			m_effectState = state;
		}
		//播放特效
		public static void PlayHitEffectByGameObject(GameObject prefab,GameObject gobj,float time){
			GameObject effect =  Object.Instantiate(prefab,GameElement.GetElement.GetCenter(gobj),Quaternion.identity) as GameObject;
            effect.transform.parent = gobj.transform;
			effect.GetComponent<EffectBehaviour>().DestroyByTime(time);
		}
		
		public static void PlayHitEffectByGameObject(GameObject prefab,GameObject gobj){
			GameObject effect =  Object.Instantiate(prefab,GameElement.GetElement.GetCenter(gobj),Quaternion.identity) as GameObject;
            effect.transform.parent = gobj.transform;
			effect.GetComponent<EffectBehaviour>().DestroyByTime();
		}
		/// <summary>
		/// For effects outside a running skill: the effect is destroyed after the prefab's m_time
		/// and reaches no skill.
		/// </summary>
		public static void PlayHitEffectByPosition(GameObject prefab,Vector3 vt){
			GameObject effect =  Object.Instantiate(prefab,vt,Quaternion.identity) as GameObject;
			effect.GetComponent<EffectBehaviour>().DestroyByTime();
		}
		private void PlayEffectByPosition(GameObject prefab,Vector3 vt){			
			m_Isfly = false;
			GameObject effect =  Object.Instantiate(prefab,vt,Quaternion.identity) as GameObject;
			effect.GetComponent<EffectBehaviour>().SetSkillEffect(this);
			effect.GetComponent<EffectBehaviour>().DestroyByTime();//播放一段时间后销毁
		}

		private void PlayEffectByPositionBS(GameObject prefab,Vector3 vt){
            m_Isfly = false;
			GameObject effect =  Object.Instantiate(prefab,vt,Quaternion.identity) as GameObject;
			// Rotates the effect 180° about y so it faces the other way.
			effect.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            effect.GetComponent<EffectBehaviour>().SetSkillEffect(this);
			effect.GetComponent<EffectBehaviour>().DestroyByTime();
			}

			private void PlayEffectByGameObject(GameObject prefab,GameObject gobj){			
			m_Isfly = false;					//是否为飞行类技能
			// Offsets (1.5, 2.5, 0) from the object's pivot rather than from its CenterOffset
			// point, and stays parented to the object.
			GameObject effect =  Object.Instantiate(prefab,gobj.transform.position + new Vector3(1.5f , 2.5f, 0) ,Quaternion.identity) as GameObject;
            effect.transform.parent = gobj.transform;
			effect.GetComponent<EffectBehaviour>().SetSkillEffect(this);
			effect.GetComponent<EffectBehaviour>().DestroyByTime();//播放一段时间后销毁
		}
		private void PlayEffectByFly(GameObject prefab,Vector3 start,Vector3 end){			
			m_Isfly = true;
			GameObject effect =  Object.Instantiate(prefab,start,Quaternion.identity) as GameObject;//加载并生成效果对象
			effect.GetComponent<EffectBehaviour>().SetSkillEffect(this);//获得——-效果——脚本
			effect.GetComponent<EffectBehaviour>().SetStartToEnd(start,end);//设置飞行效果
			}
		private void PlayEffectByFly(GameObject prefab,Vector3 start,GameObject end){			
			m_Isfly = true;
			GameObject effect =  Object.Instantiate(prefab,start,Quaternion.identity) as GameObject;
			effect.GetComponent<EffectBehaviour>().SetSkillEffect(this);
			effect.GetComponent<EffectBehaviour>().SetStartToEnd(start,end);
		}
		
		public void PlayReleaseEffect(GameObject prefab,Vector3 vt){
			m_effectState = EffectState.RELEASE;
			PlayEffectByPosition(prefab,vt);
		}

		public void PlayReleaseEffectBS(GameObject prefab,Vector3 vt){
			m_effectState = EffectState.RELEASE;
			PlayEffectByPositionBS(prefab,vt);
		}

		public void PlayReleaseEffect(GameObject prefab,GameObject gobj){
			m_effectState = EffectState.RELEASE;
			PlayEffectByGameObject(prefab,gobj);
		}

		
		public void PlayFlyEffect(GameObject prefab,Vector3 start,Vector3 end){
			m_effectState = EffectState.FLY;
			PlayEffectByFly(prefab,start,end);
		}
		public void PlayFlyEffect(GameObject prefab,Vector3 start,GameObject end){
			m_effectState = EffectState.FLY;
			PlayEffectByFly(prefab,start,end);
		}
		
		public void playHitEffect(GameObject prefab,Vector3 vt){
			m_effectState = EffectState.HIT;
			PlayEffectByPosition(prefab,vt);
		}
		
		/// <summary>
		/// RELEASE leads to targeting and FLY to applying the strategy, while HIT resets the stage
		/// to NONE and finishes. Any other stage does nothing. With several callback effects alive,
		/// the stage read is the one set most recently.
		/// </summary>
		public void CallBack(){
			switch(m_effectState){
			case EffectState.RELEASE:
				m_skb.FindTarget();
				break;
			case EffectState.FLY:
				m_skb.Dispose();
				break;
			case EffectState.HIT:
				m_effectState = EffectState.NONE;
				m_skb.Finish();
				break;
			default:
					break;
			}
		}
		
	}

}
