/*
 * Runs tutorial step two only when the stored step is 2 and the two characters at index 5 of the
 * gameID preference are "02"; otherwise it destroys itself. On the first enemy contact it pauses
 * the game, moves the skill button into view and fires GuideInstance's animation delegate. After
 * 4.2 s of real time it enables the skill button and wires it to BtnClick, which resumes play.
 * When combat ends it pauses again to show the progress bar for 4.3 s, then puts the bar back,
 * resumes and destroys itself.
 */
using UnityEngine;

public class GuideStep2 : MonoBehaviour {

	private ActionButton SkillButton;
	public InGameUIDemo _InGameUIDemo;
	public StarStrike_ArmyUnit Hero;
	private bool quit = true;
	private bool Pause;
	private float resumeGameDuration = 4.2f;
	private bool isResumingGame;
	private float resumeGameTimePoint;
	
	void Start()
	{
		// Substring(5,2) throws if gameID has fewer than seven characters.
		if(GuideInstance.Instance.GetGuideStep() == 2 && PlayerPrefs.GetString("gameID").Substring (5,2) == "02")
		{
			GuideInstance.Instance._AnimDelegate = null;
			_InGameUIDemo = transform.parent.GetComponent<InGameUIDemo>();
			GuideInstance.Instance.dontHideHeroCollider = false;
		}
		else
		{
			DestroyImmediate(gameObject);
			quit = false;
		}
	}
	
	private GameObject Skill;
	private Vector3 OldPos;
	private Vector3 OldPos1;
	
	void Update()
	{
		// One-time setup once the UI script is enabled: it blocks cooldown loading, sets the
		// countdown to 1 s and saves the button's home position.
		if(_InGameUIDemo.enabled && quit)
		{
			
			SkillButton = _InGameUIDemo.ReturnButton();
			SkillButton.CanLoadCD = false;
			Skill = GameObject.Find("FD_MiNiGame/In Game EZGUI/Spell Buttons_new/0");
			SkillButton.cooldownTimer.countdownTime = 1.0f;
			OldPos = Skill.transform.localPosition;
			quit = false;
		}
		if(Hero.behaviour.HasEnemyInCombat())
		{
			if(Pause == false)
			{
				Time.timeScale = 0;
				GuideInstance.Instance.DontStopBackMusic = true;
				Skill.transform.localPosition = new Vector3(-74.59061f, 12.13951f, -133.6944f);
				resumeGameTimePoint = Time.realtimeSinceStartup;
				isResumingGame = true;
				Pause= true;
				if(GuideInstance.Instance._AnimDelegate != null)
				{
					GuideInstance.Instance._AnimDelegate();
				}
				GuideInstance.Instance.dontHideHeroCollider = true;
			}
		}
		else if(Pause)
		{
			// Runs on the first frame without combat after the pause. Clearing Pause keeps this to
			// one pass.
			Skill.transform.localPosition = OldPos;
			GuideInstance.Instance.DontStopBackMusic = true;
			Time.timeScale = 0;
			OldPos1 = GameObject.Find("Progress_new").transform.localPosition;
			GameObject.Find("Progress_new").transform.localPosition = new Vector3(-18.04449f, 260.382f, -100.6944f);
			isResumingGame = true;
			resumeGameTimePoint = Time.realtimeSinceStartup;
			resumeGameDuration = 4.3f;
			Pause = false;
		}
		if(isResumingGame)
		{
			if(Time.realtimeSinceStartup >= resumeGameDuration + resumeGameTimePoint)
			{
				// The duration value picks the phase. 4.2 enables the button and stops the timer,
				// while 4.3 ends the step.
				if(resumeGameDuration == 4.2f)
				{
					SkillButton.CanLoadCD = true;
					SkillButton.Disabled = false;
					SkillButton.GetComponent<UIButton>().AddValueChangedDelegate(BtnClick);
					SkillButton.childIcon.renderer.materials[1].SetFloat ("_angle", 1);
					isResumingGame = false;
				}
				if(resumeGameDuration == 4.3f)
				{
					GameObject.Find("Progress_new").transform.localPosition = OldPos1;
					Time.timeScale = 1;
					GuideInstance.Instance.DontStopBackMusic = false;
					Destroy(gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Clicking the skill resumes time, returns the button to its place and fires the delegate,
	/// which lets a held StepControl step go on.
	/// </summary>
	private void BtnClick(IUIObject obj)
	{
		Time.timeScale = 1;
		GuideInstance.Instance.DontStopBackMusic = false;
		Skill.transform.localPosition = OldPos;
		if(GuideInstance.Instance._AnimDelegate != null)
		{
			GuideInstance.Instance._AnimDelegate();
		}
	}
}
