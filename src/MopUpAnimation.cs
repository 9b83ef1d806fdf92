/*
 * Plays a mop-up banner in two phases driven from Update. While hideTime is at most 3, the text
 * icon steps forward to frame 6 and the progress bar loops its own frames; once the icon reaches
 * frame 6, hideTime starts accumulating. After more than three seconds the hide phase shows the
 * success marker, steps the icon back to frame 0 and disables the object.
 */
using UnityEngine;

public class MopUpAnimation : MonoBehaviour {

    /// <summary>
    /// Both texture arrays need at least seven entries, since pages 0 through 6 are indexed.
    /// </summary>
    public Texture[] mopUpTextIconTexture;
    public Texture[] mopUpProgressBarTexture;
    public GameObject mopUpTextIcon;
    public GameObject mopUpProgressBar;
    public GameObject  mopUpSuccess;
    public GameObject background;
    public float mopUpTextIconSpeed;
    private int mopUpIconPage;
    private float mopUpIconDelta;
    public float mopUpProgressBarSpeed;
    private int progressBarPage;
    private float progressBarDelta;
    private float hideTime; 
	// Use this for initialization
	void  Start () {
 
	}
	
	/// <summary>
	/// All counters reset here so the banner replays from frame 0 each time the object is
	/// re-enabled; the success marker the last hide phase showed is hidden again.
	/// </summary>
	void OnEnable()
	{
		AudioManager.Instance.Play( Resources.Load("Music/sound_lev_1") as AudioClip );
        mopUpIconPage = 0;
        mopUpIconDelta = 0; 
        progressBarPage = 0;
        progressBarDelta = 0; 
        hideTime = 0;
        mopUpProgressBar.SetActive(true);
        mopUpTextIcon.SetActive(true);
        background.SetActive(true);
        mopUpSuccess.SetActive(false);

        mopUpTextIcon.renderer.material.mainTexture = mopUpTextIconTexture[0];
        mopUpProgressBar.renderer.material.mainTexture = mopUpProgressBarTexture[0];
       
    }
	// Update is called once per frame
	void Update () {
        if (hideTime <= 3)
        {
            MopUpAnimationPlay();
        }
        else
        {
            HideMopUpAnimation();
        }
	}

    void MopUpAnimationPlay()
    {
        // A page advances only after more than mopUpTextIconSpeed seconds have built up, and the
        // tick that advances adds no time, so with speed 0.1 at 60 fps a change comes roughly
        // every seven frames.
        if (mopUpIconPage < 6 && mopUpIconDelta > mopUpTextIconSpeed)
        {
            mopUpIconPage++;
            mopUpTextIcon.renderer.material.mainTexture = mopUpTextIconTexture[mopUpIconPage];
            mopUpIconDelta = 0;
        }
        else
        {
            mopUpIconDelta += Time.deltaTime;
        }

        if (mopUpIconPage == 6)
        {
            hideTime += Time.deltaTime;
        }

        if (progressBarPage < 6 && progressBarDelta > mopUpProgressBarSpeed)
        {
            progressBarPage++;
            mopUpProgressBar.renderer.material.mainTexture = mopUpProgressBarTexture[progressBarPage];
            progressBarDelta = 0;
        }
        else
        {
            progressBarDelta += Time.deltaTime;
        }
        // Reaching page 6 resets to frame 0 in the same tick, so the bar's frame 6 is never left
        // on screen.
        if (progressBarPage == 6)
        {
            progressBarPage = 0;
            mopUpProgressBar.renderer.material.mainTexture = mopUpProgressBarTexture[0];
            progressBarDelta = 0;
        }
    }

    void HideMopUpAnimation()
    {
        background.SetActive(false);
        mopUpProgressBar.SetActive(false);
        mopUpSuccess.SetActive(true);
        if (mopUpIconPage > 0 && mopUpIconDelta > mopUpTextIconSpeed)
        {
            mopUpIconPage--;
            mopUpTextIcon.renderer.material.mainTexture = mopUpTextIconTexture[mopUpIconPage];
            mopUpIconDelta = 0;
        }
        else
        {
            mopUpIconDelta += Time.deltaTime;
        }

        if (mopUpIconPage == 0)
        {
            // Disabling stops Update, and the next enable restarts everything from OnEnable.
            gameObject.SetActive(false);
        }
    }
}
