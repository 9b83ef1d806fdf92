using UnityEngine;

public class rolescale : MonoBehaviour {
	public Vector3 pos;
	// Use this for initialization
	void Start () {
		// Overwrites any inspector value for pos.
		pos = new Vector3(100f,100f,100f);
	}
	
	// Update is called once per frame
	void Update () {
		// Called every frame, always toward pos, over 5 seconds.
		iTween.ScaleTo(gameObject,pos,5f);
	}
}
