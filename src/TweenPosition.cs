using UnityEngine;

public class TweenPosition : MonoBehaviour {
	
	public float duration;
	public Vector3 from;
	public Vector3 to;
	// The share of the way from 'from' to 'to' covered so far; Lerp holds at 'to' past 1.
	private float factor;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {										
		// factor grows by duration*deltaTime each frame, so duration 5 reaches 'to' in 0.2 s.
		factor += duration*Time.deltaTime;
		gameObject.transform.localPosition = Vector3.Lerp(from,to,factor);
	}
}
