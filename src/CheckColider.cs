using UnityEngine;

/// <summary>
/// This component has no behaviour beyond being attached.
/// </summary>
public class CheckColider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
