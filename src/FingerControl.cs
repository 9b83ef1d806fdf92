/*
 * Places the finger at start for its mode: Base keeps its scene transform, Left rotates and moves
 * it and flips it on X, and Right only rotates and moves it.
 */
using UnityEngine;

public class FingerControl : MonoBehaviour {
	
	public FingerState m_FingerState;
	public enum FingerState
	{	
		Base,
		Left,
		Right
	}
	
	// Use this for initialization
	void Start () {
		if(m_FingerState == FingerState.Base)
		{
			return;
		}
		if(m_FingerState == FingerState.Left)
		{
			transform.eulerAngles = new Vector3(0,0,132.25f);
			transform.localPosition = new Vector3(-66.31847f, -109.1335f, 0);
			transform.localScale = new Vector3(-1, 1, 1);
		}
		else
		{
			transform.eulerAngles = new Vector3(0,0,234.22f);
			transform.localPosition = new Vector3(58.32866f, -101.5217f, 0);
		}
	}
}
