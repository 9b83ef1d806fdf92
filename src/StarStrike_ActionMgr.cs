/*
 * Shared gameplay interfaces and enums. They cover an action with push, reveal, cover and pop
 * callbacks, per-frame updates and a done flag; conditional actions; damageable targets; and
 * level-manager observers. The enums cover sides, event types, attachment keys, game states and
 * unit traits.
 */
using UnityEngine;

internal interface StarStrike_HudElement
{
    void Update();

    void OnGUI();
}

public interface StarStrike_Action
{
    string GetId();

    void OnPush();

    void OnReveal();

    void Update();

    void FixedUpdate();

    void OnCover();

    void OnPop();

    bool IsDone();
}

/// <summary>
/// CanBeExecuted is the check paired with Execute.
/// </summary>
public interface StarStrike_ConditionalAction
{
    bool CanBeExecuted();

    void Execute();
}

internal interface StarStrike_Targetable
{
    GameObject GetGameObject();

    void ReceiveDamage(int damage);

    bool IsAlive();
}

internal interface StarStrike_LevelManagerObserver
{
    void ProcessEvent(LevelManagerEvent levelManagerEvent);
}

public enum SmoothBarDirection
{
    RIGHT,
    LEFT,
}

public enum Owner
{
    JERRY,
    TOM,
}

public enum StarStrike_EventType
{
    /// <summary>
    /// Event types cover base destruction, units, special weapons, hits, button and confirmation
    /// events.
    /// </summary>
    TOM_BASE_DESTROYED,
    JERRY_BASE_DESTROYED,
    UNIT_CREATED,          
    UNIT_DESTROYED,        
    METEOR_HIT_GROUND,
    EMP_USED,
    ROCKET_CANNON_USED,
    ROCKET_GLOVE_FIRED,
    METEOR_SHOWER_USED,
    METEOR_SHOWER_BATCH_DEPLOYED,
    METEOR_CREATED,
    HIT_BY_HEAVY,
    HIT_BY_MELEE,
    LASER_BALL_FIRED,
    ROCKET_GLOVE_HIT,
    EMP_EXPLODED,
    LEVEL_COMPLETE_CONFIRMED,
    BUTTON_CLICKED,
    SPAWN_WAVE,
    QUIT_CONFIRMED,
    GAME_OVER_CONFIRMED,
	
	TOM_LOSE_ANIMATION_ENDED
}

public enum StarStrike_AttachmentKey
{
    GAME_OBJECT,
    ARMY_UNIT,
    EMP_OBJECT,
    ROCKET_CANNON_OBJECT,
    ROCKET_GLOVE_OBJECT,     
    METEOR_SHOWER_OBJECT,    
    METEOR_OBJECT,
    SOUND_SOURCE
}

public enum StarStrike_GameState
{
    LEVEL_START,
    IN_GAME,
    LEVEL_COMPLETE,
    Start_Anim,
    GAME_OVER,
    GAME_OVER_ANIMATION,
    GAME_COMPLETED,
    WAITING,
    WAIT_LOAD_JERRY_LOSE,
    WAIT_AFTER_TOM_DESTROYED,
    QUIT,
    Finish_Dialog,
    TOM_ARMY_WAVE_COMING,
    TOM_HEAVY_COMING,
    METEOR_STRIKE_UNLOCKED,
    JERRY_HEAVY_UNLOCKED,
    ROCKET_PUNCH_UNLOCKED,				
    QUIT_CONFIRMED
}

public enum LevelManagerEvent
{
    ON_CHANGE_LEVEL
}

public enum StarStrike_LevelManagerStateEvent
{
    ON_POP,
    ON_PUSH,
    ON_REVEAL,
    ON_COVER
}

public enum AttackSpeed { SLOW, MID, FAST }
/// <summary>
/// UnitType has DEFENSE, which AttackType lacks; the other member names match.
/// </summary>
public enum UnitType { MELEE, RANGED, HEAVY, HEAL, HERO, DEFENSE};
public enum AttackType { MELEE, RANGED, HEAVY, HEAL, HERO }
/// <summary>
/// Height's members carry the values 2, 4 and 6, so casting one to int yields that number.
/// </summary>
public enum Height { SHORT = 2, MID = 4, TALL = 6 }
