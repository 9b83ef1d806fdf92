/*
 * Caches the assigned object's Animation component at startup so PlayLightAnim can play its clip.
 */
using UnityEngine;

public class LightAnimation : MonoBehaviour {
	public GameObject m_ObjLighting;		//灯火动画物体
	
	private Animation LightAnim;

	// Use this for initialization
	void Start () 
	{
		LightAnim = m_ObjLighting.GetComponent<Animation>();
	}
	
	/// <summary>
	/// LightAnim stays null until Start runs.
	/// </summary>
	void PlayLightAnim()
	{	
		LightAnim.Play ("lingtanim");
	}
}
