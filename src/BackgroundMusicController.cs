/*
 * Keeps background music matched to the loaded scene across scene loads. Every 50 frames Update
 * compares the scene name with the last one seen, and on a change OnLevelLoadEvent stops the music
 * and picks a track for that scene. Each frame it also makes the tracked sources' pitch follow
 * Time.timeScale, unless GuideInstance.Instance.dontStopBackMusic is set.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour
{
	private AudioClip menuMusic;
	private AudioClip fightMusic1;
	private AudioClip fightMusic2;
	private AudioManager audioManager;
	private string levelName = "FD_init";
	private int count;
	
	private AudioSource fightMusic1Source;
	private AudioSource fightMusic2Source;
	private AudioSource menuMusicSource;
    private float preTimeScale;
	
	void Awake()
	{
		// 音乐播放器和情节音乐需跨场景增播,移除Destroy指定
		DontDestroyOnLoad(this);
		
		// 加载音乐
		this.menuMusic = Resources.Load<AudioClip>("Music/Background/menuBg");
		this.fightMusic1 = Resources.Load<AudioClip>("Music/Background/fightBg");
		this.fightMusic2 = Resources.Load<AudioClip>("Music/Background/fightBg2");
	}
	// Use this for initialization
	void Start ()
	{
		// Fetched in Start, which runs before the first Update, so the first scene check already
		// has the manager.
		this.audioManager = AudioManager.Instance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// 每50帧检测一次是否需要切换音乐
		if(count % 50 == 0)
		{
			
			if(levelName != Application.loadedLevelName)
			{
				levelName = Application.loadedLevelName;
				OnLevelLoadEvent();
			}
			else
			{
				levelName = Application.loadedLevelName;
			}
		}

		count++;
		// 1,000,000 is a multiple of 50, so the wrap keeps the checks exactly 50 frames apart and
		// count never overflows.
		if(count == 1000000)
		{
			count = 0;
		}

        // preTimeScale starts at 0, so the first frame with a non-zero timeScale updates the
        // pitches; e.g. a timeScale of 0.5 sets pitch 0.5. While the guide flag is set,
        // preTimeScale is not updated, so a pending change is applied once the flag clears.
        if (!GuideInstance.Instance.dontStopBackMusic && Time.timeScale != preTimeScale)
        {
            preTimeScale = Time.timeScale;
            if (this.fightMusic1Source != null)
            {
                this.fightMusic1Source.pitch = Time.timeScale;
            }
            if (this.fightMusic2Source != null)
            {
                this.fightMusic2Source.pitch = Time.timeScale;
            }
            if (this.menuMusicSource != null)
            {
                this.menuMusicSource.pitch = Time.timeScale;
            }
        }
	}
	
	private void OnLevelLoadEvent()
	{
		// 根据场景加载音乐
		switch(levelName)
		{
            case "Loading":
                StopBackgroundMusic();
                break;
            case "Mini_Game":
			    //战斗
                    // The track playing is stopped first, as the 50-frame check can miss the short loading scene.
                    StopBackgroundMusic();
                    // Random.Range with int bounds excludes the maximum, so index is 1 or 2 and
                    // each fight track is equally likely.
                    int index = UnityEngine.Random.Range(1, 3);
                    if (index == 1)
                        fightMusic1Source = this.audioManager.Play(this.fightMusic1, true, Vector3.zero, 0.1f, Time.timeScale);
                    else
                        fightMusic2Source = this.audioManager.Play(this.fightMusic2, true,  Vector3.zero, 0.1f, Time.timeScale);
				break;
			default:
				// 默认背景音乐; a fight track left playing (loading scene missed) is stopped first.
                StopBackgroundMusic();
                menuMusicSource = this.audioManager.Play(this.menuMusic, true, Vector3.zero, 0.1f, Time.timeScale);
				break;
		}
	}

    private void StopBackgroundMusic()
    {
        this.audioManager.Play(this.fightMusic1).Stop();
        this.audioManager.Play(this.fightMusic2).Stop();
        this.audioManager.Play(this.menuMusic).Stop();
    }
}
