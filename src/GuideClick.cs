/*
 * Runs one tutorial step that points at a named UI object. After m_time it attaches a GuideButton
 * to that object, and it can fade in the shared mask and turn off a blocking collider on their own
 * timers. When this step object is destroyed, by the button's click or because the target is
 * missing, it spawns the next step prefab.
 */
using UnityEngine;

public class GuideClick : MonoBehaviour {

    public string m_name;
    public Vector3 pos;
    public GuideFinger.FingerState fingerState;
    public GameObject next;
    public float m_time;
    public GameObject m_mask;
    public bool m_MaskOn;
    public float m_MaskOnTime;
    public bool m_MaskOff;
    public bool isLastStep;
    public GameObject collider;
    public float m_colliderTime;

    // Use this for initialization
    void Start () {
        this.transform.parent = GameObject.Find("UserUI").transform;
        this.transform.position = Vector3.zero;
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        Invoke("SetGuideButton", m_time);
        m_mask = GameObject.Find("Masking");
        Invoke("CloseCollider", m_colliderTime);
        if (m_MaskOn)
        {
            Invoke("OpenMask", m_MaskOnTime);
        }
    }

	// Update is called once per frame
	void Update () {	
        
	}

    // 要指標的按鈕
    public void SetGuideButton()
    {
        if (GameObject.Find(m_name) != null)
        {
            // GuideButton later destroys this object through m_guide, which chains to the next
            // step.
            GuideButton button = GameObject.Find(m_name).AddComponent<GuideButton>();
            button.m_pos = pos;
            button.m_guide = this.gameObject;
            button.m_fingerState = fingerState;
            button.isLastStep = isLastStep;
            button.m_MaskOff = m_MaskOff;
        }
        else
        {
        // With no target found the step is dropped, and OnDestroy still spawns the next one.
        Destroy(this.gameObject);
        }
    }

    //開啟遮罩
    public void OpenMask()
    {
        m_mask.GetComponent<GuideMask>().MaskStart();
    }
    //關閉遮罩
    public void CloseMask()
    {
        m_mask.GetComponent<GuideMask>().MaskClose();
    }
    //關閉collider
    public void CloseCollider()
    {
        // The collider field hides the inherited property, so this disables the Collider on the
        // assigned object.
        collider.collider.enabled = false;
    }
    //刪除引導程序時呼叫下一步
    void OnDestroy()
    {
        if (next != null)
        {
            Instantiate(next);
        }
    }
}
