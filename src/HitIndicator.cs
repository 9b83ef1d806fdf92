/*
 * Destroys its game object DestroyTime seconds after Start via Invoke.
 */
using UnityEngine;

public class HitIndicator : MonoBehaviour 
{
	public float DestroyTime;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("SelfDestroy",DestroyTime);
	}
	
	void SelfDestroy()
	{
		GameObject.Destroy(this.gameObject);
	}
}
