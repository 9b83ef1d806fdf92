/*
 * Moves a projectile along its forward axis each frame and announces its launch on Start. It
 * destroys itself once its world x reaches 20, within the comparison tolerance. On trigger contact
 * it damages only army units owned by TOM, then posts a hit event with itself as the sound source.
 */
using UnityEngine;

internal class StarStrike_RocketGlove : MonoBehaviour
{

    private const float X_POS_DESTROY = 20.0f;

    public float velocity;
    public int damage = 20;
    Transform thisTransform;

    private void Start()
    {
        thisTransform = transform;

        StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey> e =
            new StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey>(StarStrike_EventType.ROCKET_GLOVE_FIRED);
        e.Attach(StarStrike_AttachmentKey.ROCKET_GLOVE_OBJECT, gameObject);
        StarStrike_EventManagerInstance.GetInstance().PostEvent(e);
    }

    private void Update()
    {
        // Step length is velocity times frame time, e.g. velocity 10 at 0.02 s moves 0.2 units.
        thisTransform.Translate(thisTransform.forward * (velocity * Time.deltaTime), Space.World);
		if(StarStrike_Comparison.TolerantGreaterThanOrEquals(thisTransform.position.x, X_POS_DESTROY))
		{
			Destroy(gameObject);
		}
    }

    private void OnTriggerEnter(Collider otherCollider)
    {
        StarStrike_ArmyUnit armyUnit = otherCollider.GetComponent<StarStrike_ArmyUnit>();
        // Colliders without an army unit, and units of any other owner, are ignored with no event
        // posted.
        if (armyUnit == null)
        {
            return;
        }
        if (armyUnit.GetOwner() != Owner.TOM)
        {
            return;
        }
        armyUnit.ReceiveDamage(damage);

        StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey> e =
            new StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey>(StarStrike_EventType.ROCKET_GLOVE_HIT);
        e.Attach(StarStrike_AttachmentKey.SOUND_SOURCE, gameObject);
        StarStrike_EventManagerInstance.GetInstance().PostEvent(e);
    }

}
