/*
 * One step of a tutorial chain: it parents itself under UserUI, waits m_time seconds, then adds a
 * GuideButton to the object named m_name, passing it this object, the position and the finger
 * state. When destroyed it instantiates the next step prefab.
 */
using UnityEngine;

public class Guide4 : MonoBehaviour {
    public string m_name;
    public Vector3 pos;
    public GuideFinger.FingerState fingerState;

    public GameObject next;

    public float m_time;
	// Use this for initialization
	void Start () {
        this.transform.parent = GameObject.Find("UserUI").transform;
        this.transform.position = Vector3.zero;
        this.transform.localScale = new Vector3(1, 1, 1);
        Invoke("SetGuideButton", m_time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetGuideButton()
    {
        // The object named m_name must exist when the delay ends, or this throws.
        GuideButton button = GameObject.Find(m_name).AddComponent<GuideButton>();
        button.m_pos = pos;
        button.m_guide = this.gameObject;
        button.m_fingerState = fingerState;
    }

    void OnDestroy()
    {
        // OnDestroy also runs when the scene unloads, which would spawn next then too.
        if (next != null)
        {
            Instantiate(next);
        }
    }
}
