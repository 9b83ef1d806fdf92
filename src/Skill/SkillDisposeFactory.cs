/*
 * Maps the configured skill type 1–10 to its dispose strategy. Any other type falls back to
 * Attack, so an unknown type acts as an attack.
 */
using UnityEngine;
namespace Skill{
	public class SkillDisposeFactory
	{
	
		public static SkillDispose CreateDispose(SkillMsg msg){
			switch(msg.GetSkillType()){
				case 1:
				return new Attack(msg);
				case 2 :
				return new Recover(msg);
				case 3 :
				return new CallBuddy(msg);
				case 4 :
				return new LimitAction(msg);
				case 5 :
				return new AddDamage(msg);
				case 6 :
				return new CallResource(msg);
				case 7 :
				return new Invincible(msg);
				case 8 :
				return new Death(msg);
				case 9 :
				return new Charm(msg);
				case 10 :
				return new Unfreeze(msg);
			}
			return new Attack(msg);
		}
		
	}
}
