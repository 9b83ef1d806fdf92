/*
 * After each enable, the following LateUpdate zeroes x and y scale, keeping z, and has
 * AnimationController grow them back to 1 over 1.2 seconds with elastic easing after delay.
 */
using UnityEngine;

public class BubbleController : MonoBehaviour {

	bool startMove = false;
	float moveTime = 1.2f;
	public float delay = 0;
	iTween.EaseType type = iTween.EaseType.easeOutElastic;

	void OnEnable()
	{
		startMove = true;
	}
	void LateUpdate()
	{
		if (startMove)
		{
			startMove = false;
			transform.localScale = new Vector3(0, 0, transform.localScale.z);
			DoScale();
		}
	}
	void DoScale()
	{
		AnimationController.instance.DoScaleTo(this.gameObject, new Vector3(1, 1, transform.localScale.z),
			moveTime, this.delay, null, type, true);
	}
}
