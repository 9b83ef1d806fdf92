using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event bus: every posted event goes at once to every listener. The instance outlives scenes, so
/// listeners that were destroyed with an earlier scene are dropped when an event is posted.
/// </summary>
internal class StarStrike_EventManagerInstance
{
    private static StarStrike_EventManagerInstance instance = new StarStrike_EventManagerInstance();

    private List<StarStrike_EventListener<StarStrike_EventType, StarStrike_AttachmentKey>> listeners =
        new List<StarStrike_EventListener<StarStrike_EventType, StarStrike_AttachmentKey>>();

    public static StarStrike_EventManagerInstance GetInstance()
    {
        return instance;
    }

    public void AddListener(StarStrike_EventListener<StarStrike_EventType, StarStrike_AttachmentKey> listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    public void PostEvent(StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey> gameEvent)
    {
        listeners.RemoveAll(delegate(StarStrike_EventListener<StarStrike_EventType, StarStrike_AttachmentKey> l)
        {
            return l is Object && (Object)l == null;
        });
        // A copy, so a listener may add listeners while the event is handed out.
        foreach (StarStrike_EventListener<StarStrike_EventType, StarStrike_AttachmentKey> listener in listeners.ToArray())
        {
            listener.ProcessEvent(gameEvent);
        }
    }
}
