/*
 * Runs one skill from release to finish, combining a cooldown timer, the SkillMsg configuration
 * for the ID, a SkillEffect that tracks the visual stage, a target finder bound to the releaser,
 * and a dispose strategy picked by skill type. SkillRelease plays a release effect, and its
 * callback calls FindTarget. FindTarget either launches a fly effect whose callback calls Dispose,
 * or calls Dispose at once. Dispose applies the strategy to each found target and plays a hit
 * effect whose callback resets the stage and calls Finish.
 */
using UnityEngine;

namespace Skill{
	//技能接口，包含了技能的使用、选择目标和效果
	public class SkillBase {		
		private SkillTime m_cdtime;
		public SkillMsg m_msg;
		private SkillEffect m_effect;
		private SkillFindTarget m_find;
		private SkillDispose m_dispose;
		/// <summary>
		/// Set by AttackBreak and read by the next FindTarget, which then skips targeting and ends
		/// the skill.
		/// </summary>
		private bool m_SkillBreak;
		private GameObject m_releaser;

		private bool m_bFirstGuide;
		
		public SkillBase(string id,GameObject releaser){
			m_cdtime = new SkillTime();
			m_msg = new SkillMsg(id);
			m_effect = new SkillEffect(this);
			m_releaser = releaser;
			m_find = new SkillFindTarget(m_releaser);
			m_dispose = SkillDisposeFactory.CreateDispose(m_msg);
			m_SkillBreak = false;
		}

		public string GetSkillID(){
			return m_msg.GetID();
		}

		public void SetGuide(bool IsGuide)
        {
			m_bFirstGuide = IsGuide;
		}

		public void AddAttackValue(float value,float baseValue){
			if(m_dispose is Attack){
				(m_dispose as Attack).AddDamageValue(value,baseValue);
			}
		}

		public void AddAttackByValue(int value){
			if(m_dispose is Attack){
				(m_dispose as Attack).AddDamageValue(value);
			}
		}
		
		//技能使用时，检测可以使用并使角色进入技能释放状态
		public void SkillLoad(){
			m_cdtime.LoadTime();
		}

		public void SkillUnfreeze(){
			m_cdtime.SetCDTime(m_msg.GetCDTime());
		}
		
		public EffectState GetState(){
			return m_effect.GetEffectState();
		}

		public bool IsReady(){
			return m_cdtime.IsOK(m_msg.GetCDTime()) && m_effect.GetEffectState()==EffectState.NONE;
		}

		public void AttackBreak(){
			m_SkillBreak = true;
		}
		
		//技能释放接口
		public bool SkillRelease(){
			StarStrike_ArmyUnit unit = m_releaser.GetComponent<StarStrike_ArmyUnit>(); //待释放技能的物体
			if(unit==null){
				return false;
			}
			// The idle flag is set even when the cooldown check below fails and false is returned.
			unit.m_bAttackToIdle = true;
			if(m_cdtime.IsOK(m_msg.GetCDTime()) && m_effect.GetEffectState()==EffectState.NONE ){//检测CD时间是否ok
				m_cdtime.SetLastTime();
				unit.StopAnimation();
		
				unit.PlayAnimation(m_msg.GetAction(),false);

				// Choosing the release effect: the Hero's two listed effects attach to a named
				// bone. An empty name uses the Cube2 placeholder, timed by the unit's m_flyTime so
				// the callback fires after that time. JN032 also plays its effect on the releaser.
				// Any other effect spawns at the releaser's center, turned 180° about y unless the
				// releaser's x scale is negative.
				if (m_releaser.name.Equals("Hero") && (m_msg.GetAttackEffect().Equals("JN001") || m_msg.GetAttackEffect().Equals("JN007")))
				{
					GameObject bone = GameObject.Find("Hero/Bone000/Bone006/Bone007/Bone008/Bone017");
					m_effect.PlayReleaseEffect(Resources.Load(m_msg.GetAttackEffect()) as GameObject, bone);
				} 
				else if (m_msg.GetAttackEffect().Equals(string.Empty))
				{
                    GameObject emptyObject = Resources.Load("Cube2") as GameObject;
                    emptyObject.GetComponent<EffectBehaviour>().m_time = m_releaser.GetComponent<StarStrike_ArmyUnit>().m_flyTime;
                    emptyObject.GetComponent<EffectBehaviour>().m_calltime = m_releaser.GetComponent<StarStrike_ArmyUnit>().m_flyTime;
                    m_effect.PlayReleaseEffect(emptyObject, GameElement.GetElement.GetCenter(m_releaser));
                }
                else if (m_msg.GetAttackEffect().Equals("JN032"))
				{
					m_effect.PlayReleaseEffect(Resources.Load("Cube2") as GameObject, GameElement.GetElement.GetCenter(m_releaser));
					SkillEffect.PlayHitEffectByGameObject(Resources.Load("JN032") as GameObject, m_releaser);
				} 
				else
				{
                    GameObject attackEffect = Resources.Load(m_msg.GetAttackEffect()) as GameObject;
                    if (attackEffect != null)
                    {
                        if (m_releaser.transform.localScale.x < 0)
                        {
                            m_effect.PlayReleaseEffect(attackEffect, GameElement.GetElement.GetCenter(m_releaser));
                        }
                        else
                        {
                            m_effect.PlayReleaseEffectBS(attackEffect, GameElement.GetElement.GetCenter(m_releaser));
                        }
                    }
                    else
                    {
                        Debug.LogError("No have " + m_msg.GetAttackEffect());
                    }
                }
				unit.SpecialAttack(m_msg.GetLimitMove());//使用了技能后，特殊攻击，停止不动	
				return true;
			}else{
				return false;
			}
		}

		//查找技能目标
		public void FindTarget(){
			// A broken attack resets the stage to NONE, so IsReady can pass again.
			if(m_SkillBreak){
				m_SkillBreak = false;
				m_effect.SetEffectState(EffectState.NONE);
				Finish();
			}else{

				Vector3? defaultUseSkillPosition = m_find.Find(m_msg.GetDistance(),SkillRelationShip.HOSTILE,m_msg.GetSkillType(),m_msg.GetRange(),m_msg.GetIsFar());

				if(!m_msg.GetFlyEffect().Equals(string.Empty) ){
					
					if(defaultUseSkillPosition == null){
						// With no target position found, aims the full skill distance along x from
						// the releaser's center: owner 0 aims +x and any other owner value aims
						// −x. For example, distance 8 with owner 0 gives center + (8, 0, 0).
						defaultUseSkillPosition = GameElement.GetElement.GetCenter(m_releaser) + (((int)m_releaser.GetComponent<StarStrike_ArmyUnit>().owner == 1 ? 0:1)-((int)m_releaser.GetComponent<StarStrike_ArmyUnit>().owner) == 1 ? 1 : -1) * new Vector3(m_msg.GetDistance(),0,0);
					}
						
					GameObject flyObject = Resources.Load(m_msg.GetFlyEffect()) as GameObject;
					if(flyObject != null){
						if(m_releaser != null){
                            // A single-target skill with a found target gets a homing flight
                            // toward that object; otherwise the effect flies to the fixed
                            // position.
                            if (m_msg.GetRange().Equals(1) && m_find.GetTarget(0)!=null)
                            {
                                m_effect.PlayFlyEffect(flyObject, GameElement.GetElement.GetCenter(m_releaser), m_find.GetTarget(0));
                            }
                            else
                            {
                                m_effect.PlayFlyEffect(flyObject, GameElement.GetElement.GetCenter(m_releaser), (Vector3)defaultUseSkillPosition);
                            }

							if(m_bFirstGuide){
								m_bFirstGuide = false;
							}
						}
					}else{
						Debug.LogError("No have " + m_msg.GetFlyEffect());
					}
					
				}else{
					// Without a fly effect, the strategy is applied at once.
					Dispose();
				}
			}
		}
		
		//技能效果
		public void Dispose(){
			// JN032 uses the overload that also receives the releaser; every other skill passes
			// only the target.
			if(m_msg.GetAttackEffect() == "JN032"){
				for(int i=0;i<m_find.GetTargetsCount();i++){	
					if(m_releaser!=null){
						m_dispose.Dispose(m_find.GetTarget(i),m_releaser);	
					}
					
				}
			}else{
				for(int i=0;i<m_find.GetTargetsCount();i++){		
					m_dispose.Dispose(m_find.GetTarget(i));		
				}
			}
			
			// This Cube2 effect sets the stage to HIT, and its callback ends the skill through
			// Finish.
			m_effect.playHitEffect(Resources.Load("Cube2") as GameObject,GameElement.GetElement.GetCenter(m_releaser) + new Vector3(10,0,0));
		}
		
		/// <summary>
		/// Only an object named Hero gets m_CanSkill turned back on here.
		/// </summary>
		public void Finish(){

			if(m_releaser!=null){
				if(m_releaser.name.Equals("Hero")){
					m_releaser.GetComponent<StarStrike_ArmyUnit>().m_CanSkill = true;
				}
			}
			
		}
		
	}
}
