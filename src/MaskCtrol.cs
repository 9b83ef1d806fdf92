using UnityEngine;

public class MaskCtrol : MonoBehaviour {
	
	public float a;
	// Use this for initialization
	void Start () {
		Color colorChange=new Color(1.0f, 1.0f, 1.0f, a);
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplies alpha a every frame so changes to a show at once.
		Color colorChange = new Color(1.0f, 1.0f, 1.0f, a);
		renderer.material.color = colorChange;
	}
}
