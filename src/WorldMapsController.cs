/*
 * Plays an entrance animation each time the object is enabled. OnEnable makes followUpBG
 * transparent and raises a flag, and the next LateUpdate runs DoTranslateFrom once. That method
 * resets the world BG, the items and mainBG to positions captured in Start, then tweens them
 * through AnimationController. It picks the BG slide direction from CutWorld's static click flags
 * and then clears them. Items rise in turn with staggered delays, each followed by a punch
 * rotation and a scheduled sound, which OnDisable cancels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldMapsController : MonoBehaviour {
	
	public  Transform world;
	public List<Transform> items;
	public Transform mainBG;
	public GameObject followUpBG;
	float time = 0.6f;
	/// <summary>
	/// Static, so every instance shares it; DoTranslateFrom sets it to 0, so only the first run
	/// adds these 0.2 seconds to item delays.
	/// </summary>
	static float delay = 0.2f;
	iTween.EaseType type = iTween.EaseType.linear;
	
	
	private List<Vector3> originalPos = new List<Vector3>();
	private bool startMove = false;
	private Vector3 originalMainBGPos = new Vector3();
	/// <summary>
	/// Upward distance each item travels.
	/// </summary>
	private int gap = 500; 
	
	private Vector3 originalBG = new Vector3();

	
	void Start () {
	
		if(items!=null)
		foreach(Transform item in items)
		{
			originalPos.Add(item.localPosition);
		}
		
		originalMainBGPos = mainBG.localPosition;

		
		if(world!=null)
		     originalBG  = world.Find("BG").transform.localPosition;
	}
	
	
	/// <summary>
	/// OnEnable runs before Start on the first activation, so the animation waits for LateUpdate,
	/// by which time Start has captured the original positions.
	/// </summary>
	void OnEnable()
	{
		if(followUpBG!=null)
		    followUpBG.renderer.material.color = new Color(followUpBG.renderer.material.color.r,followUpBG.renderer.material.color.g,followUpBG.renderer.material.color.b,0);
		
		
		startMove = true;
	}
	void LateUpdate()
	{
		if(startMove)
		{
			startMove  = false;
			DoTranslateFrom();
		}
	}
	
	void DoTranslateFrom()
	{
		if(followUpBG!=null){
			followUpBG.SetActive(true);
			            iTween.FadeTo(followUpBG,SetScaleParam(1,1,0,iTween.EaseType.linear));
		}
		
		if(world!=null)
		{
			Transform bg = world.Find("BG").transform;
			     bg.localPosition= originalBG;
			AnimationController.RemoveItween(bg.gameObject);
			AnimationController.RemoveItween(bg.gameObject);
			
			
			// The right flag slides BG 1200 units right and the left flag slides it 1200 units
			// left; with neither flag set, BG stays at its reset position.
			if(CutWorld.ByClickRightDirection)
			{
				AnimationController.instance.DoTranslate(bg.gameObject,new Vector3(bg.localPosition.x+1200,bg.localPosition.y,bg.localPosition.z),time,0,null,iTween.EaseType.easeInQuint,true);
			}
			else if(CutWorld.ByClickLeftDirection)
			{
				AnimationController.instance.DoTranslate(bg.gameObject,new Vector3(bg.localPosition.x-1200,bg.localPosition.y,bg.localPosition.z),time,0,null,iTween.EaseType.easeInQuint,true);
				
			}
			
		}
		
		
		
		CutWorld.ByClickRightDirection = false;
		CutWorld.ByClickLeftDirection = false;
			
		
		
		if(items!=null&&items.Count!=0)
		{
			// Example on the first run: item 0 starts rising after 0.2 + 0.1 = 0.3 s and punches
			// at 0.6 + 0.3 - 0.1 + 0.2 = 1.0 s. Item 1 starts at 0.5 s and punches at 1.2 s, with
			// each later item adding another 0.2 s.
			float tempDelay = 0.1f;
			for(int i = 0;i < items.Count;i ++)
			{
				// originalPos is indexed in step with items, so items must keep the count it had
				// when Start ran.
				items[i].localPosition = originalPos[i];
				
				
				AnimationController.RemoveItween(items[i].gameObject);
				AnimationController.instance.DoTranslate(items[i].gameObject,new Vector3(items[i].gameObject.transform.localPosition.x,items[i].gameObject.transform.localPosition.y+gap,items[i].gameObject.transform.localPosition.z),time+0.2f,delay+tempDelay,null,iTween.EaseType.easeInQuint,true);
			
				
				tempDelay+= 0.2f;
				
				items[i].localRotation = new Quaternion(0,0,0,1);
				AnimationController.instance.DoPunchRotation(items[i].gameObject,new Vector3(0,0,24),1,time+tempDelay-0.1f+delay,null,type,true);
				// Invoke schedules the sound for the same moment as the punch, and CancelInvoke in
				// OnDisable drops any that are still pending.
				Invoke("PlayPunchRotationSound",time+tempDelay-0.1f+delay);
			}
		}
		else
		{
			 // With no items, only mainBG is reset and slid 1000 units right.
			 mainBG.localPosition = originalMainBGPos;
			AnimationController.RemoveItween(mainBG.gameObject);
			AnimationController.instance.DoTranslate(mainBG.gameObject,new Vector3(mainBG.localPosition.x+1000,mainBG.localPosition.y,mainBG.localPosition.z),time,0,null,iTween.EaseType.easeInQuint,true);
		}
		
		delay = 0f;
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}
	
	
	void PlayPunchRotationSound()
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_1") as AudioClip);
	}
  	
	/// <summary>
	/// Builds the iTween argument table used for the followUpBG fade: no looping, in local space.
	/// </summary>
	public Hashtable SetScaleParam (float alpha,float moveTime,float delayTime,iTween.EaseType type)
{
    Hashtable ht =new Hashtable();
    ht.Add("easetype", type);
    ht.Add("looptype", iTween.LoopType.none);
    ht.Add("alpha", alpha);
    ht.Add("delay", delayTime);
    ht.Add("time",moveTime);
    ht.Add("islocal", true); 
    return ht;
}
	
	
}
