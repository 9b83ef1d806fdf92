/*
 * Runs tutorial step four only when the stored step is 4, and moves the water power display once
 * the UI is enabled. Counting real time from Start, it moves the first warrior button at 5.2 s. At
 * 10 s it resumes time and destroys itself.
 */
using UnityEngine;

public class GuideStep4 : MonoBehaviour {

	public InGameUIDemo _InGameUIDemo;
	private GameObject WaterPower;
	private GameObject Army;
	private bool quit = false;
	private float resumeGameDuration = 5.2f;
	private float resumeGameTimePoint;
	void Start()
	{
		if(GuideInstance.Instance.GetGuideStep() == 4)
		{
			_InGameUIDemo = transform.parent.GetComponent<InGameUIDemo>();
			resumeGameTimePoint = Time.realtimeSinceStartup;
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}
	
	void Update()
	{
		if (_InGameUIDemo.enabled && !quit)
		{
			WaterPower = GameObject.Find("Water Power");
			Army = GameObject.Find("FD_MiNiGame/In Game EZGUI/Warrior Buttons/0");
			WaterPower.transform.localPosition = new Vector3(380.18307f, 253.6568f, -119.2179f);
			quit = true; 
		}
		// After the first check the duration jumps from 5.2 to 10, so the second phase starts 10 s
		// after Start.
		if(Time.realtimeSinceStartup >= resumeGameDuration + resumeGameTimePoint)
		{
			if(resumeGameDuration == 5.2f)
			{
				Army.transform.localPosition = new Vector3(-317.6251f, 30.72244f, -110.7674f);
			}
			if(resumeGameDuration == 10f)
			{
				Time.timeScale = 1;
				GuideInstance.Instance.DontStopBackMusic = false;
				Destroy(gameObject);
			}
			resumeGameDuration = 10f;
		}
	}
}
