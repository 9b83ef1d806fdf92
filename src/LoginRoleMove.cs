/*
 * Moves the role in local space to the local position of the target transform, offset by 0.1 in z.
 * It then plays the target's Person1 animator state. If the target is named bg, the role and the
 * target both get a punch in scale first.
 */
using UnityEngine;
using System.Collections;
using System;

//登陆界面主角的闪动效果
public class LoginRoleMove : MonoBehaviour 
{
	public float speed;              //速度
	public float delay;              //延迟
	public Transform position;
	// Use this for initialization
	void Awake () 
	{
		
	}
	
	// Use this for initialization
	void Start () {

		RoleMove(speed, delay, position.localPosition);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    //移动位置
	private void RoleMove(float speed, float delay, Vector3 position)
	{
		Hashtable ht = new Hashtable();
		ht.Add("easeType", iTween.EaseType.easeOutCubic);
		ht.Add("speed", speed);
		ht.Add("delay", delay);
		ht.Add("x",position.x);
		ht.Add("y",position.y);
		// The offset is added on top of the target's local z; x and y are taken unchanged.
		ht.Add("z",position.z + 0.1);
		ht.Add("islocal", true);
		ht.Add("oncomplete", "AnimationEnd");
		iTween.MoveTo(gameObject, ht);
	}
	
	private void AnimationEnd()
	{
		// String.Compare returns 0 only for an equal name, so the punch runs just for a target
		// named exactly bg.
		if (String.Compare(position.transform.name, "bg") == 0)
		{
			iTween.PunchScale(gameObject, new Vector3(0.25f,0.25f,0.25f), 0.8f);
			iTween.PunchScale(position.gameObject, new Vector3(0.25f,0.25f,0.25f), 0.8f);
		}

		// GetComponent returns null when the target has no Animator, and this line then throws.
		position.gameObject.GetComponent<Animator>().Play("Person1");

	}
}
