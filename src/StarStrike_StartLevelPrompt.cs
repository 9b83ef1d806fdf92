using UnityEngine;

/// <summary>
/// The level-start prompt of the battle scene: the start banner reaches the game states through
/// it, and it holds the tutorial objects the banner shows.
/// </summary>
public class StarStrike_StartLevelPrompt : MonoBehaviour
{
    public static StarStrike_StartLevelPrompt instance;

    public StarStrike_GameStateManager gameStateManager;
    public GameObject Guide;
    public GameObject Guide4;

    // Awake, because the component stays disabled until the dialogue is over.
    void Awake()
    {
        instance = this;
        gameStateManager = StarStrike_GameStateManager.GetInstance();
    }
}
