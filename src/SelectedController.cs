/*
 * Replays a drop animation on a transform each time this component is enabled. OnEnable raises a
 * flag, and the next Update clears it and calls DoTranslateFrom, which animates the transform 200
 * units down over 0.5 s after a 0.18 s delay.
 */
using UnityEngine;

public class SelectedController : MonoBehaviour {

	public Transform selected;

	bool startMove = false;
	Vector3 originalPos;
	float delay = 0.18f;
	float time = 0.5f;
	iTween.EaseType type = iTween.EaseType.linear;
	float gap = 200;
	void Start () {
		originalPos = selected.gameObject.transform.localPosition;
	}

	void OnEnable()
	{
		startMove = true;
	}

	void Update()
	{
		// Deferring to Update means the first run comes after Start has stored originalPos, since
		// OnEnable fires before Start.
		if(startMove)
		{
			startMove = false;
			DoTranslateFrom();
		}
	}

	private void DoTranslateFrom()
	{
		// The target is computed from the current position, so resetting first keeps repeated
		// enables from stacking the offset.
		selected.gameObject.transform.localPosition = originalPos;
		AnimationController.instance.DoTranslate(selected.gameObject, 
		                                         new Vector3(selected.localPosition.x, selected.localPosition.y-gap, selected.localPosition.z), 							  
		                                         time,
		                                         delay,
		                                         null,
		                                         type,
		                                         true);
	}

}
