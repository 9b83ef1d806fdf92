/*
 * On Start, posts an EMP_EXPLODED event to the shared event manager, with this object attached as
 * the sound source.
 */
using UnityEngine;

internal class StarStrike_EMPShockwave : MonoBehaviour
{

    private void Start()
    {
        StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey> e =
            new StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey>(StarStrike_EventType.EMP_EXPLODED);
        e.Attach(StarStrike_AttachmentKey.SOUND_SOURCE, gameObject);
        StarStrike_EventManagerInstance.GetInstance().PostEvent(e);
    }

}
