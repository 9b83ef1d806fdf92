using UnityEngine;

/// <summary>
/// On start, moves obj1 to obj2's world position.
/// </summary>
public class TestFile : MonoBehaviour {

    public GameObject obj1;
    public GameObject obj2; 
	// Use this for initialization
	void Start () {
        obj1.transform.position = obj2.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
