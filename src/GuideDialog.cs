/*
 * Runs one tutorial step that shows a text bubble. After m_DelyTime it spawns the Dialoging_1
 * prefab under UserUI at pos, passes it the message, the mask and last-step flags and a reference
 * to this step, and plays its opening animation. It can also fade in the shared mask after
 * m_MaskOnTime. When this step object is destroyed, OnDestroy spawns the next step prefab.
 */
using UnityEngine;

public class GuideDialog : MonoBehaviour {

    public string m_msg;
    public Vector3 pos;
    public GameObject next;
    public float m_time;
    public float m_DelyTime;
    public GameObject m_dialog;
    public GameObject m_mask;
    public bool m_MaskOn;
    public float m_MaskOnTime;
    public bool m_MaskOff;
    public bool isLastStep;

    // Use this for initialization
    void Start ()
    {
        this.transform.parent = GameObject.Find("UserUI").transform;
        // Reparenting keeps the world position, so the step is then moved to the world origin and
        // its scale reset.
        this.transform.position = Vector3.zero;
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        Invoke("SetGuideDialog", m_DelyTime);
        m_mask = GameObject.Find("Masking");
        if (m_MaskOn)
        {
            Invoke("OpenMask", m_MaskOnTime);
        }
	}

	// Update is called once per frame
	void Update () {
		
	}

    
    //引導程序本體
    public void SetGuideDialog()
    {
        m_dialog = Instantiate(Resources.Load("Dialoging_1")) as GameObject;
        m_dialog.transform.parent = GameObject.Find("UserUI").transform;
        m_dialog.transform.localPosition = pos;
        m_dialog.transform.localScale = new Vector3(1f, 1f, 1f);
        m_dialog.GetComponent<DialogingText>().SetMsg(m_msg);
        m_dialog.GetComponent<DialogingText>().m_MaskOff = m_MaskOff;
        m_dialog.GetComponent<DialogingText>().isLastStep = isLastStep;
        m_dialog.GetComponent<DialogingText>().m_guide = this.gameObject;
        StartCoroutine(GuideInstance.Instance.Play(m_dialog.GetComponent<Animation>(), "Dialoging2_1"));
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
    //刪除引導程序時呼叫下一步
    void OnDestroy()
    {
        if (next != null)
        {
            Instantiate(next);
        }
    }
}
