using UnityEngine;

/// <summary>
/// Click only logs each warrior button of the InGameUIDemo on obj.
/// </summary>
public class SkillControl : MonoBehaviour {

    public GameObject obj;
    private InGameUIDemo demo;
    private Ray ray;
    private RaycastHit hit; 
    public Camera uiCamera;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void Click()
    {
        demo = obj.GetComponent<InGameUIDemo>(); 
        for (int i = 0; i < demo.warriorButtons.Length;i++)
        {
            // The InGameUIDemo component must be on obj, or this throws.
            Debug.Log(demo.warriorButtons[i]);
        }

    }
}
