/*
 * Opens dateWindow after the cursor has hovered for more than 0.3 seconds and plays an open sound
 * once per hover. Leaving resets the timer and, if the window was open, closes it with a sound.
 */
using UnityEngine;

public class ShowCountDown : MonoBehaviour {

    public GameObject dateWindow;  
    private float time;
    private bool playSound; 
    void Awake()
    {
        playSound = true;
        time = 0;
    }
   
    void OnMouseOver()
    {
        if (time > 0.3f)
        {
            dateWindow.SetActive(true);
            if (playSound)
            {
                playSound = false;
                AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);  
            }

        }
        time += Time.deltaTime;
    }
    void OnMouseExit()
    {
        // Resetting this lets the next hover play the open sound again.
        playSound = true;
        time = 0;
        if (dateWindow.activeSelf == true)
        {  
            dateWindow.SetActive(false);
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip); 
        }

    }
	// Update is called once per frame
	void Update () {
	
	}
}
