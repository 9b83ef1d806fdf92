using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音效管理: plays clips through its own AudioSources. No scene holds it; the first use creates
/// it on a kept GameObject.
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// 全局音量倍率
    /// </summary>
    public static float audioMultiple = 1f;

    private static AudioManager instance;
    private List<AudioSource> sources = new List<AudioSource>();

    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("AudioManager");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<AudioManager>();
            }
            return instance;
        }
    }

    public AudioSource Play(AudioClip clip)
    {
        return Play(clip, false, Vector3.zero, 1f, 1f);
    }

    /// <summary>
    /// A clip always plays on the same source, so the source returned for a clip is the one
    /// already playing it (BackgroundMusicController stops music this way). Otherwise an idle
    /// source is reused, or a new one is added.
    /// </summary>
    public AudioSource Play(AudioClip clip, bool loop, Vector3 pos, float volume, float pitch)
    {
        AudioSource source = sources.Find(s => s.clip == clip);
        if (source == null)
        {
            source = sources.Find(s => !s.isPlaying);
        }
        if (source == null)
        {
            GameObject obj = new GameObject("AudioSource");
            obj.transform.parent = transform;
            source = obj.AddComponent<AudioSource>();
            sources.Add(source);
        }
        source.transform.position = pos;
        source.clip = clip;
        source.loop = loop;
        source.volume = volume * audioMultiple;
        source.pitch = pitch;
        source.Play();
        return source;
    }
}
