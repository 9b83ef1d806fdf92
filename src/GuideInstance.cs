/*
 * Lazily created shared object that holds the tutorial step and flags that the guide step scripts
 * read and set while they pause the game. The first access to Instance finds the UserProfile
 * object and loads the step from it, so that object must exist in the scene by then. SaveGuideStep
 * raises the step and writes it to PlayerPrefs under GuideStep. Play drives an Animation clip by
 * real time, so it still moves while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public class GuideInstance 
{	
	private static GuideInstance m_Instance;
	private int m_nGuideStep;
	private int m_nMaxLevel;
	public	bool dontStopBackMusic;
	public  bool dontHideHeroCollider;
	private UserProfileManager m_UserProfileManager;
	
	private void InitData()
	{
		m_UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		m_nGuideStep = m_UserProfileManager.getGuideStep();
		// Steps 1 and 2 clear dontHideHeroCollider; any other step sets it.
		if(m_nGuideStep==1||m_nGuideStep==2)
		{
			dontHideHeroCollider = false;
		}
		else
		{
			dontHideHeroCollider = true;
		}
	}
	
	public bool DontStopBackMusic
	{
		get{return dontStopBackMusic;}
		set{dontStopBackMusic = value;}
	}
	public static GuideInstance Instance
	{
		get
		{
			if(null == m_Instance)
			{
				m_Instance = new GuideInstance();
				m_Instance.InitData();
			}
			return m_Instance;
		}
	}
	
	public bool CheckGuide()
	{
		// The level is read again on each call. Steps up to 4 always return true. Steps 5, 6 and 7
		// return true only at levels 6, 7 and 15, because && binds tighter than ||.
		m_nMaxLevel = m_UserProfileManager.getGameLevel();
		if(m_nGuideStep <= 4)
		{
			return true;
		}
		else if(m_nGuideStep == 5 &&m_nMaxLevel == 6 || m_nGuideStep == 6 && m_nMaxLevel == 7 || m_nGuideStep == 7 && m_nMaxLevel == 15 )
		{
			return true;
		}
		return false;
	}
	
	public void ProcessGuide()
	{
		
		// Step 8 returns at once; steps 2 to 7 only write a log line, and other steps do nothing.
		if(m_nGuideStep == 8)
		{
			return;		
		}
		
		switch(m_nGuideStep)
		{
			case 2:
				Debug.Log("新手指引二");
				break;
			case 3:
				Debug.Log("新手指引三");
				break;
			case 4:
				Debug.Log("新手指引四");
				break;
			case 5:
				Debug.Log("新手指引五");
				break;
			case 6:
				Debug.Log("新手指引六");
				break;
			case 7:
				Debug.Log("新手指引七");
				break;
		}
	}
	
	public int GetGuideStep()
	{
		return m_nGuideStep;
	}
	
	public void SaveGuideStep()
	{
		m_nGuideStep++;
		PlayerPrefs.SetInt("GuideStep", m_nGuideStep);		
	}
	
	
	public delegate void AnimDelegate();
	public AnimDelegate _AnimDelegate;
	/// <summary>
	/// With useTimeScale false, normalizedTime is advanced by real elapsed time and sampled each
	/// frame. For example, a 2 s clip after 0.5 s of real time is sampled at 0.25. A clip that does
	/// not loop stops at its end and then runs onComplete. A looping clip goes back to 0, so the
	/// coroutine never ends. With useTimeScale true the clip just plays and onComplete is not
	/// called.
	/// </summary>
	public  IEnumerator Play(Animation animation, string clipName, bool useTimeScale = false,System.Action onComplete = null)
	{
		if(!useTimeScale)
		{
			AnimationState _currState = animation[clipName];
			
			bool isPlaying = true;
			float _startTime = 0f;
			float _progressTime = 0f;
			float _timeAtLastFrame = 0f;
			float _timeAtCurrentFrame = 0f;
			float deltaTime = 0f;
			animation.Play(clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;
			
			while (isPlaying)
			{
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;
				
				_progressTime += deltaTime;
				_currState.normalizedTime = _progressTime / _currState.length;
				animation.Sample();
				
				if (_progressTime >= _currState.length)
				{
					if (_currState.wrapMode != WrapMode.Loop)
					{
						isPlaying = false;
					}
					else
					{
						_progressTime = 0.0f;
					}
				}
				
				yield return new WaitForEndOfFrame();
			}
			yield return null;
			if(null != onComplete)
			{
				onComplete();	
			}
		}
		else
		{
			animation.Play(clipName);
		}
	}
}
