/*
 * Registers with the shared event manager and, on unit-destroyed events for units owned by TOM,
 * computes a position two units above the destroyed unit; other owners are ignored.
 */
using UnityEngine;

class StarStrike_UnitScoreListener:MonoBehaviour,StarStrike_EventListener<StarStrike_EventType, StarStrike_AttachmentKey> {
	private StarStrike_ImageTextFactory imageTextFactory;
	
	void Start () {
		// Registration happens in Start, so events raised before this component starts are not
		// received.
		StarStrike_EventManagerInstance.GetInstance().AddListener(this);
		imageTextFactory = gameObject.GetComponent<StarStrike_ImageTextFactory>();
	}
	
	public void ProcessEvent(StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey> gameEvent) {
		if(gameEvent.GetEventType() == StarStrike_EventType.UNIT_DESTROYED) {
			StarStrike_ArmyUnit destroyedUnit = gameEvent.GetAttachment<StarStrike_ArmyUnit>(StarStrike_AttachmentKey.ARMY_UNIT);
			if(destroyedUnit.GetOwner() != Owner.TOM) {
				return;
			}
			Vector3 scorePosition = destroyedUnit.transform.position;
			scorePosition.y += 2;
			
		}
	}
	
	
}
