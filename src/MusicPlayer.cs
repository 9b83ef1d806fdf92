/*
 * Plays the clip whose name UserFile stores for an id, loading it from Resources/Music, then
 * records the clip's length in the static shichang for other code to read.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public AudioSource Sound;
    public static float shichang = 3;

	public void Play (int id,bool ignoreTimeScale = false, float volume = 1) {
		if (Sound != null) {
			string audioName =  UserFile.Instance.ReadString (id.ToString (), "AudioName", UserFile.Instance.m_hasMusicDicContent);
			Sound.clip = (AudioClip)Resources.Load ("Music/" + audioName, typeof(AudioClip));
			Sound.pitch = ignoreTimeScale ? 1 : Time.timeScale;
            Sound.volume = volume * AudioManager.audioMultiple;
            
			Sound.Play ();

        if (Sound.clip != null)
                {
                    shichang = Sound.clip.length;
                }
                else {
                    // With no clip loaded, shichang falls back to 3, its starting value.
                    shichang = 3;
                }
        }
	}
}
