/*
 * Each time the component is enabled, the next LateUpdate snaps the army back to its stored
 * position and tweens it toward a point gap units lower.
 */
using UnityEngine;

public class ArmyController : MonoBehaviour
{
	public Transform army;
	float time = 0.5f;
	float delay = 0;
	iTween.EaseType type = iTween.EaseType.linear;
	float gap = 200;
	bool startMove = false;
	Vector3 originalPos;
	void OnEnable()
	{
		startMove = true;
	}
	// Use this for initialization
	void Start ()
	{
		originalPos = army.localPosition;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if(startMove == true)
		{
			startMove = false;
			DoTranslateFrom();
		}
	}
	void DoTranslateFrom()
	{
		// Resetting first stops repeated enables from drifting; Start has stored originalPos
		// before the first LateUpdate runs.
		army.localPosition = originalPos;
		AnimationController.instance.DoTranslate(
			army.gameObject,
			new Vector3(army.localPosition.x,army.localPosition.y-gap,army.localPosition.z),
			time,delay,null,type,true
		);
	}
}
