using UnityEngine;

/// <summary>
/// Plain class, not a component, so it is reached through GetSoundPlayer instead of being placed in
/// a scene.
/// </summary>
public class GameSoundPlayer{

    static GameSoundPlayer soundPlayer;

    AudioSource gameSound;

    GameSoundPlayer(){
        // The AudioSource lives on a new scene object, kept across scene loads as the static
        // singleton that holds it is.
        GameObject soundObject = new GameObject();
        Object.DontDestroyOnLoad(soundObject);
        soundObject.AddComponent<AudioSource>();
        gameSound = soundObject.GetComponent<AudioSource>();
    }
    public static GameSoundPlayer GetSoundPlayer(){
        if(soundPlayer==null){
            soundPlayer = new GameSoundPlayer();
        }
        return soundPlayer;
    }
    public bool SoundIsPlay(){
        return gameSound.isPlaying;
    }
    public void PlayWithName(string name){
        // The clip is reloaded only when the name changes; a repeat name replays the loaded clip
        // from its start.
        if(gameSound.clip==null||gameSound.clip.name!=name){
            gameSound.clip =Resources.Load( "Music/"+name) as AudioClip;
        }
        gameSound.Play();
    }
}
