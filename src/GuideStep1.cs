/*
 * Runs tutorial step one. It destroys itself unless the stored step is 1, then watches the
 * StepControl on Mask1, and the first time the hero meets an enemy it pauses the game behind a
 * mask and a dialog. While paused it uses real time to start hiding the mask and dialog after 2.5
 * s. It then restores time, turns the move buttons back on and destroys itself. Each frame it also
 * stops Tom units from walking until Mask1's counter reaches 6.
 */
using UnityEngine;
using System.Collections;

public class GuideStep1 : MonoBehaviour {

	public GameObject PandaCamera;
	public GameObject Tankuang;
	public GameObject Boult;
	public GameObject Mask1;
	public GameObject Mask2;
	public GameObject[] MoveButton;
	public StarStrike_ArmyUnit Hero;
	private StepControl Mask1Control;
	public static GuideStep1 user;
	private InGameUIDemo _InGameUIDemo;

	private float resumeGameDuration = 2.5f;
	private bool quit = true;
	private bool StopGaming = true;
	private bool isResumingGame;
	private int MaskI;
	private float resumeGameTimePoint;
	public bool CanUpWater;
	void Start()
	{
		if(GuideInstance.Instance.GetGuideStep() == 1)
		{
			Mask1Control = Mask1.GetComponent<StepControl>();
			user = this;
			_InGameUIDemo = transform.parent.GetComponent<InGameUIDemo>();
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}
	
	void Update()
	{
		if(CanUpWater)
		{
			_InGameUIDemo.ReturnMiner().m_bAddWater = true;
		}
		int i = Mask1Control.i;
		if(3 == i)
		{
			PandaCamera.SetActive(false);
		}
		// quit makes this branch run once, when the counter first reaches 4. WaitForSeconds counts
		// scaled time, so movement comes back 1.4 s of game time later.
		if(4 == i && quit)
		{
			quit = false;
			StartCoroutine(WaitToPlay(1.4f));
			Mask2.SetActive(true);
		}
		if(isResumingGame)
		{
			// resumeGameDuration also marks the phase. At 2.5 s it starts the hide animations and
			// becomes 3. resumeGameTimePoint stays the same, so the step ends once 3 s have passed
			// since StopGame, about 0.5 s later.
			if(Time.realtimeSinceStartup > resumeGameTimePoint + resumeGameDuration)
			{
				if(resumeGameDuration == 2.5f)
				{
					StartCoroutine(GuideInstance.Instance.Play(Mask1.transform.GetChild(0).GetComponent<Animation>(), "maskanim2", false, null));
					StartCoroutine(GuideInstance.Instance.Play(Tankuang.transform.GetChild(0).GetComponent<Animation>(), "hidetankuang", false, null));
				}
				if(resumeGameDuration == 3)
				{
					Time.timeScale = 1;
					GuideInstance.Instance.DontStopBackMusic = false;
					isResumingGame = false;
					Hero.GetComponent<StarStrike_ArmyUnit>().Stand();
					foreach(GameObject item in MoveButton)
					{
						item.SetActive(true);
					}
					HUDManager._CanMove = true;
					Destroy(gameObject);
				}
				resumeGameDuration = 3;
			}
		}
		//播放到此为止,s暂停游戏
		if(Hero.behaviour.HasEnemyInCombat()&&StopGaming)
		{
			StopGaming = false;
			StopGame();
		}
		
		foreach(GameObject tom in CharacterList.getCharacterList().GetToms())
		{
			// Each Tom is held in place on every frame until the counter is 6. This loop never
			// clears the flag.
			if(i != 6)
			{
				tom.GetComponent<StarStrike_ArmyUnit>().m_bPauseWalk = true;
			}
		}
	}
	
	public void StopGame()
	{
		// The game freezes here. The animations below go through GuideInstance.Play, which runs on
		// real time, so they still play.
		Time.timeScale = 0;
		GameObject finger = GameObject.Find("Finger");
		finger.SetActive(false);
		GuideInstance.Instance.DontStopBackMusic = true;
		Mask1.transform.localPosition = new Vector3(0,0,-102.2f);
		Animation Mask1Anim = Mask1.transform.GetChild(0).GetComponent<Animation>();

		StartCoroutine(GuideInstance.Instance.Play(Mask1Anim, "maskanim", false, null));
		Animation TankuangAnim = Tankuang.transform.GetChild(0).GetComponent<Animation>();
		Tankuang.transform.localPosition = new Vector3(-29.94742f, 95.58f, -142.66f);
		// The dialog takes entry 4 of its own StepControl text list, so that array needs at least
		// five entries.
		Tankuang.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = Tankuang.GetComponent<StepControl>().m_arrText[4];
		
		StartCoroutine(GuideInstance.Instance.Play(TankuangAnim, "tankuanganim", false, null));
		isResumingGame = true;
		// Starts the real-time countdown that Update checks.
		resumeGameTimePoint = Time.realtimeSinceStartup;
		GuideInstance.Instance.dontHideHeroCollider = true;
	}
	
	IEnumerator WaitToPlay(float WaitTime)
	{
		yield return new WaitForSeconds(WaitTime);
		HUDManager._CanMove = true;
	}
}
