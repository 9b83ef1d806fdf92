/*
 * Runs one tutorial step that shows a picture bubble. After m_DelyTime it spawns the Dialoging_2
 * prefab under UserUI, gives it m_texture, the mask and last-step flags and this step object, and
 * plays its opening animation. The mask can fade in after m_MaskOnTime. When this step is
 * destroyed, OnDestroy spawns the next step prefab.
 */
using UnityEngine;

public class GuideDialog2 : MonoBehaviour {

    public GameObject m_texture;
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
    void Start () {
        this.transform.parent = GameObject.Find("UserUI").transform;
        this.transform.position = Vector3.zero;
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        Invoke("SetGuideDialog2", m_DelyTime);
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
    public void SetGuideDialog2()
    {
       m_dialog = Instantiate(Resources.Load("Dialoging_2")) as GameObject;
        // No position is set after reparenting, so the bubble keeps the world position it was
        // instantiated at.
        m_dialog.transform.parent = GameObject.Find("UserUI").transform;
        m_dialog.transform.localScale = new Vector3(1f, 1f, 1f);
        m_dialog.GetComponent<DialogingTexture>().SetTexture(m_texture);
        m_dialog.GetComponent<DialogingTexture>().m_MaskOff = m_MaskOff;
        m_dialog.GetComponent<DialogingTexture>().isLastStep = isLastStep;
        m_dialog.GetComponent<DialogingTexture>().m_guide = this.gameObject;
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
