/// <summary>
/// Internal interfaces for handling events generic over event and attachment key types, UI
/// rendering, level-manager states, resolving the next wave from a level definition, and attack
/// behaviours that deal damage to targets.
/// </summary>
internal interface StarStrike_EventListener<TEventType, TAttachmentKey>
{
    void ProcessEvent(StarStrike_Event<TEventType, TAttachmentKey> gameEvent);
}

internal interface StarStrike_UiRenderer
{
    void RenderUI();
}

internal interface StarStrike_LevelManagerState
{
    void Update();

    bool IsDone();

    void ProcessEvent(StarStrike_LevelManagerStateEvent stateEvent);
}

internal interface StarStrike_WaveResolver
{
    StarStrike_WaveDefinition ResolveNextWave(StarStrike_LevelDefinition levelDef);
}

internal interface StarStrike_AttackBehaviour
{
    void Start();

    void Update(StarStrike_Targetable targetable);

    bool IsTimeToDealDamage();

    bool IsDone();
}
