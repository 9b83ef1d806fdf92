using UnityEngine;

public class TweenPosition : MonoBehaviour {
	
	public float duration;
	public Vector3 from;
	public Vector3 to;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {										
		// t is duration*deltaTime each frame and is not accumulated. Duration 5 at 60 fps gives t
		// ≈ 0.083 on every frame.
		gameObject.transform.localPosition = Vector3.Lerp(from,to,duration*Time.deltaTime);
	}
}
