using UnityEngine;

public class LightControl : MonoBehaviour {

	public float a ;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Fixed grey tint; only alpha a changes, rewritten every frame.
		Color tint = new Color(0.5f,0.5f,0.5f,a);
		renderer.material.SetColor("_TintColor",tint);
	}
}
