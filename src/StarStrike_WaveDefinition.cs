using UnityEngine;

/// <summary>
/// One enemy wave: count units of enemyPrefab. Set in the inspector on the level manager.
/// </summary>
[System.Serializable]
public class StarStrike_WaveDefinition
{
    public GameObject enemyPrefab;
    public int count = 1;
}
