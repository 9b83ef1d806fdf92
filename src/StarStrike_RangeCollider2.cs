/*
 * Relays trigger events from an army unit's second range collider to that unit's behaviour.
 * Entering bodies are passed to OnCollideWithBody. When a TOM-owned unit's trigger is left by
 * another army unit, that unit is removed from its behaviour. Hero units ignore exits, and moving
 * heroes also ignore entries.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
    public class StarStrike_RangeCollider2 : MonoBehaviour
    {
       public StarStrike_ArmyUnit armyUnit;

       // Use this for initialization
       void Start()
       {

       }

       // Update is called once per frame
       void Update()
       {

       }

        void OnTriggerEnter(Collider otherCollider)
        {
			if(armyUnit.unitType==UnitType.HERO&&armyUnit._HeroMoving==true)
			{
				return;
			}
            // These checks keep a unit from reacting to its own body or to another unit's range
            // trigger.
            if (otherCollider.gameObject == armyUnit.gameObject
                || otherCollider.name == "RangeCollider2"
				||otherCollider.gameObject.tag=="fugong")
            {
                return;
            }
            
            if (otherCollider != null && armyUnit.behaviour != null)
            {
                armyUnit.behaviour.OnCollideWithBody(otherCollider);
            }
        }

		 void OnTriggerExit(Collider otherCollider)
		 {
			if(armyUnit.unitType==UnitType.HERO)
			{
				return;
			}	
				
			if(armyUnit.owner==Owner.TOM)
			{
					 // The search starts at the exiting collider and goes up through its parents,
					 // so a child collider still resolves to its army unit.
					 StarStrike_ArmyUnit unit =
                StarStrike_Utils.FindComponentThroughParent<StarStrike_ArmyUnit>(
                    otherCollider.transform);
               		 if (unit == null || unit == armyUnit)  //有可能为null，需要验证。
                {
                   	 return;
                }
                armyUnit.behaviour.RemoveUnit(unit);	
				
			}

		 }
    }
