using System.Collections.Generic;

/// <summary>
/// A game event: its type plus objects attached under keys.
/// </summary>
public class StarStrike_Event<TEventType, TAttachmentKey>
{
    private TEventType eventType;
    private Dictionary<TAttachmentKey, object> attachments = new Dictionary<TAttachmentKey, object>();

    public StarStrike_Event(TEventType eventType)
    {
        this.eventType = eventType;
    }

    public TEventType GetEventType()
    {
        return eventType;
    }

    /// <summary>
    /// Attaching twice under one key keeps the last object.
    /// </summary>
    public void Attach(TAttachmentKey key, object attachment)
    {
        attachments[key] = attachment;
    }

    /// <summary>
    /// Throws when nothing is attached under key.
    /// </summary>
    public T GetAttachment<T>(TAttachmentKey key)
    {
        return (T)attachments[key];
    }
}
