using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the level of the battle scene. Its states sit on a stack and hear ON_PUSH/ON_COVER/
/// ON_REVEAL/ON_POP; the top one is updated each frame while IN_GAME. On the waiting state at the
/// bottom the next wave (from the resolver) comes on at tomSpawnPoint, owned by TOM, and the wait
/// after it is pushed; after the last wave the level waits for its end. Every enemy killed
/// (TOM_BASE_DESTROYED) is a win: LEVEL_COMPLETE and winObjects. JerryBase destroyed
/// (JERRY_BASE_DESTROYED) is a loss: GAME_OVER and loseObjects.
/// </summary>
public class StarStrike_LevelManager : MonoBehaviour, StarStrike_EventListener<StarStrike_EventType, StarStrike_AttachmentKey>
{
    public StarStrike_LevelDefinition level;
    public Transform tomSpawnPoint;
    /// <summary>WinBattleControl and the SuccessController panel.</summary>
    public GameObject[] winObjects;
    /// <summary>CombatFailure, CombatFailureRock and LoseController.</summary>
    public GameObject[] loseObjects;

    private Stack<StarStrike_LevelManagerState> states = new Stack<StarStrike_LevelManagerState>();
    private StarStrike_LevelManagerState waiting = new StarStrike_WaitingState();
    private StarStrike_LevelManagerState waitAfterSpawnWave;
    private StarStrike_LevelManagerState waitingLevelEnd = new StarStrike_WaitingLevelEnd();
    private List<StarStrike_WaveDefinition> waves = new List<StarStrike_WaveDefinition>();
    private bool ended;

    void Awake()
    {
        // The registries outlive scenes; a battle starts without the last one's states and units.
        StarStrike_GameStateManager.GetInstance().Clear();
        CharacterList.getCharacterList().GetToms().Clear();
        CharacterList.getCharacterList().GetJerrys().Clear();
    }

    void Start()
    {
        StarStrike_EventManagerInstance.GetInstance().AddListener(this);
        waitAfterSpawnWave = new StarStrike_WaitAfterSpawnWave(level.waitTimeBetweenWaves);
        StarStrike_WaveResolver resolver = new StarStrike_RandomWaveResolver();
        int enemies = 0;
        for (int i = 0; i < level.waveCount; i++)
        {
            waves.Add(resolver.ResolveNextWave(level));
            enemies += waves[i].count;
        }
        GameObject.Find("KillEnemiesManager").GetComponent<KillEnemiesManager>().enemiesLeft = enemies;
        Push(waiting);
    }

    void Update()
    {
        if (!StarStrike_GameStateManager.GetInstance().IsCurrentState(StarStrike_GameState.IN_GAME))
        {
            return;
        }
        StarStrike_LevelManagerState top = states.Peek();
        top.Update();
        if (top.IsDone())
        {
            Pop();
        }
        else if (top == waiting && waves.Count > 0)
        {
            SpawnWave(waves[0]);
            waves.RemoveAt(0);
            Push(waves.Count > 0 ? waitAfterSpawnWave : waitingLevelEnd);
        }
    }

    private void Push(StarStrike_LevelManagerState state)
    {
        if (states.Count > 0)
        {
            states.Peek().ProcessEvent(StarStrike_LevelManagerStateEvent.ON_COVER);
        }
        states.Push(state);
        state.ProcessEvent(StarStrike_LevelManagerStateEvent.ON_PUSH);
    }

    private void Pop()
    {
        states.Pop().ProcessEvent(StarStrike_LevelManagerStateEvent.ON_POP);
        states.Peek().ProcessEvent(StarStrike_LevelManagerStateEvent.ON_REVEAL);
    }

    private void SpawnWave(StarStrike_WaveDefinition wave)
    {
        for (int i = 0; i < wave.count; i++)
        {
            // One behind the other, 2 apart, so they do not stand on one spot.
            GameObject enemy = StarStrike_UnitCreatorAction.SummonByPosition(wave.enemyPrefab,
                tomSpawnPoint.position + new Vector3(2f * i, 0f, 0f), 0);
            enemy.GetComponent<StarStrike_ArmyUnit>().owner = Owner.TOM;
        }
    }

    public void ProcessEvent(StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey> gameEvent)
    {
        StarStrike_EventType type = gameEvent.GetEventType();
        if (ended || (type != StarStrike_EventType.TOM_BASE_DESTROYED && type != StarStrike_EventType.JERRY_BASE_DESTROYED))
        {
            return;
        }
        ended = true;
        bool won = type == StarStrike_EventType.TOM_BASE_DESTROYED;
        StarStrike_GameStateManager.GetInstance().Push(won ? StarStrike_GameState.LEVEL_COMPLETE : StarStrike_GameState.GAME_OVER);
        foreach (GameObject endObject in won ? winObjects : loseObjects)
        {
            endObject.SetActive(true);
        }
    }
}
