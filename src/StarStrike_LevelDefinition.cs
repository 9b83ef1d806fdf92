using UnityEngine;

/// <summary>
/// A level: waveCount waves, each drawn from waves, with waitTimeBetweenWaves seconds between
/// them. Set in the inspector on the level manager.
/// </summary>
[System.Serializable]
public class StarStrike_LevelDefinition
{
    public StarStrike_WaveDefinition[] waves;
    public int waveCount = 1;
    public float waitTimeBetweenWaves = 10f;

    public StarStrike_WaveDefinition GetRandomWave()
    {
        return waves[Random.Range(0, waves.Length)];
    }
}
