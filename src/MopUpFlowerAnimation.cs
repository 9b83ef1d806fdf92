/*
 * Each time the object is enabled, it starts a looping linear iTween move in local space toward y
 * = -14, keeping the x and z saved in Awake. The speed is picked once in Awake as a whole number
 * from 15 to 19, because the int overload of Random.Range excludes its upper bound.
 */
using UnityEngine;
using System.Collections;

public class MopUpFlowerAnimation : MonoBehaviour {

    private Vector3 initPos;
    private float flowerSpeed;

	// Use this for initialization
    void Awake()
    {
        initPos = transform.localPosition; 
        flowerSpeed = Random.Range(15, 20);
    }
	void Start () {
	
	}
	void OnEnable () {
        FlowersAnimation(flowerSpeed);
	}
    void OnBecameInvisible()
    {
    }
    void FlowersAnimation(float speed)
    {
        Hashtable ht = new Hashtable();
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("speed", speed);
        ht.Add("islocal", true);
        ht.Add("x", initPos.x);
        ht.Add("y", -14);
        ht.Add("z", initPos.z);
        ht.Add("looptype", iTween.LoopType.loop);
        iTween.MoveTo(this.gameObject, ht);
    }
}
