/*
 * Plays a sequence of animation steps on m_MainObj. Guide scripts poll the public counter i to see
 * which step it has reached. Each step waits m_arrWaitTime[i] seconds, in real time while
 * timeScale is 0 and in scaled time otherwise. It then moves the object to m_arrObjPos[i], plays
 * m_arrAnimName[i] and, on Tankuang, shows m_arrText[i]. A step whose m_bPlayAnim flag is false
 * holds the sequence and subscribes PlayAnim to GuideInstance's delegate; when invoked, PlayAnim
 * sets the flag and unsubscribes.
 */
using UnityEngine;

public class StepControl : MonoBehaviour {

	public GameObject m_MainObj;
	private Animation m_ObjAnim;
	public float[] m_arrWaitTime;
	public Vector3[] m_arrObjPos;
	public string[] m_arrAnimName;
	public bool[] m_bPlayAnim;
	public string[] m_arrText;
	[HideInInspector]
	public int i = 0;
	
	private float resumeGameTimePoint;
	private float resumeGameDuration;
	private bool isResumingGame;
	private bool CanPlayAnim;
	private bool IsAddDelegate;
	void Start()
	{
		m_ObjAnim = m_MainObj.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {

		// Stops at the end of the sequence. IsAddDelegate keeps the handler from being added twice
		// for one held step.
		if(i == m_arrAnimName.Length || !m_bPlayAnim[i])
		{
			if(i != m_arrAnimName.Length && !m_bPlayAnim[i] && !IsAddDelegate)
			{
				GuideInstance.Instance._AnimDelegate += new GuideInstance. AnimDelegate(PlayAnim);
				IsAddDelegate = true;
			}
			return;
		}
		
		//如果游戏暂停播动画
		if(Time.timeScale == 0)
		{
			if(!isResumingGame)
			{
				resumeGameTimePoint = Time.realtimeSinceStartup;
				resumeGameDuration = m_arrWaitTime[i];
				isResumingGame = true;
			}
			if(Time.realtimeSinceStartup > resumeGameTimePoint + resumeGameDuration)
			{
				CanPlayAnim = true;
			}
		}
		else
		{
			// In scaled time the wait entry is counted down in place, so the array values are used
			// up.
			m_arrWaitTime[i] -= Time.deltaTime;
			if(m_arrWaitTime[i] <= 0)
			{
				CanPlayAnim = true;
			}
		}
		
		if(CanPlayAnim)
		{
			if(gameObject.name == "Finger")
			{
				// The Finger object is placed through its grandparent and any other object through
				// its parent.
				m_MainObj.transform.parent.parent.localPosition = m_arrObjPos[i];
			}
			else
			{
				m_MainObj.transform.parent.localPosition = m_arrObjPos[i];
			}
			StartCoroutine(GuideInstance.Instance.Play(m_ObjAnim, m_arrAnimName[i], false, null));
			if(gameObject.name == "Tankuang")
			{
				transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = m_arrText[i];
			}
			if(i < m_arrWaitTime.Length)
			{
				i++;
				CanPlayAnim = false;
				isResumingGame = false;
			}
		}
	}
	
	private void PlayAnim()
	{
		m_bPlayAnim[i] = true;
		IsAddDelegate = false;
		GuideInstance.Instance._AnimDelegate -= new GuideInstance.AnimDelegate(PlayAnim);
	}
}
