/*
 * Marks one UI object as the target of a tutorial step. After 0.8 seconds it moves the object,
 * plus extra objects tied to certain names, onto the Guide layer and spawns an animated pointing
 * finger at m_pos. A click on the target reverses this: it can close the shared mask, puts the
 * layers back, saves progress on the last step, destroys the finger and the step object in
 * m_guide, then removes itself. GuideClick adds this component at runtime and fills its fields, so
 * they are set before Start runs.
 */
using UnityEngine;

public class GuideButton : MonoBehaviour {
    
    public LayerMask old_layer;
    public GameObject m_finger;
    public GameObject m_guide;
    public Vector3 m_pos;
    public bool m_MaskOff;
    public GuideFinger.FingerState m_fingerState;
    public bool isLastStep;

    // Use this for initialization
    void Start () {
        // The saved layer is what gets restored later, onto this object and onto the extra objects
        // moved in ShowFinger.
        old_layer = this.gameObject.layer;
        Invoke("ShowFinger", 0.8f);

        // EquipmentFG gets no button delegate; OnMouseUp handles its click instead.
        if (!this.gameObject.name.Equals("EquipmentFG"))
        {
            this.GetComponent<UIButton>().AddValueChangedDelegate(BtnClick);
        }
    }

    void Update()
    {
    }
	
    public void ShowFinger()
    {
        if (this.gameObject.name.Equals("delButton_1"))
        {
            SetLayer(GameObject.Find("UserUI/PlayerChoice/Army/armyselectbutton1/back"), LayerMask.NameToLayer("Guide"));
        }
        if (GameObject.Find("Guide5_10(Clone)")!=null)
        {
            SetLayer(GameObject.Find("UserUI/Research/UpGradePanel/Staff"), LayerMask.NameToLayer("Guide"));
        }
        if (this.gameObject.name.Equals("EquipmentFG"))
        {
            SetLayer(GameObject.Find("UserUI/Research/MainResearch/Equipment/Text"), LayerMask.NameToLayer("Guide"));
        }
		SetLayer(this.gameObject, LayerMask.NameToLayer("Guide"));
        // The finger is parented under UserUI and placed by local position, so m_pos is relative
        // to UserUI.
        m_finger = Instantiate(Resources.Load("GuideFinger")) as GameObject;
		m_finger.transform.parent = GameObject.Find("UserUI").transform;
        m_finger.transform.localPosition = m_pos;
		m_finger.transform.localScale = new Vector3(1f, 1f, 1f);
        m_finger.GetComponent<GuideFinger>().SetFinger(m_fingerState);
        StartCoroutine(GuideInstance.Instance.Play(m_finger.GetComponent<Animation>(), "Click"));
        
    }

    // 設定是否需遮罩
    public void SetLayer(GameObject gobj,LayerMask layer)
    {
        // Recurses depth-first through the whole hierarchy below gobj, so every descendant ends up
        // on the same layer.
        gobj.layer = layer;
        if (gobj.transform.childCount>0)
        {
            foreach (Transform item in gobj.transform)
            {
                SetLayer(item.gameObject, layer);
            }
        }
    }

    public void BtnClick(IUIObject obj)
    {
        if (m_MaskOff)
        {
        GameObject.Find("Masking").GetComponent<GuideMask>().MaskClose();
        }
        if (this.gameObject.name.Equals("delButton_1"))
        {
            SetLayer(GameObject.Find("UserUI/PlayerChoice/Army/armyselectbutton1/back"), old_layer);
        }
        if (GameObject.Find("Guide5_10(Clone)") != null)
        {
            SetLayer(GameObject.Find("UserUI/Research/UpGradePanel/Staff"), old_layer);
        }
		SetLayer(this.gameObject, old_layer);
        if (isLastStep)
        {
        GuideInstance.Instance.SaveGuideStep();
        }
        Destroy(m_finger);
        // Destroying the step object runs its OnDestroy, which spawns the next step.
        Destroy(m_guide);
        // The delegate is removed before this component is destroyed, so later clicks do not call
        // back into it.
        this.GetComponent<UIButton>().RemoveValueChangedDelegate(BtnClick);
        Destroy(this);
    }

    // 安裝專用
    void OnMouseUp()
    {
        if (this.gameObject.name.Equals("EquipmentFG"))
        {
            if (m_MaskOff)
            {
                GameObject.Find("Masking").GetComponent<GuideMask>().MaskClose();
            }
            if (this.gameObject.name.Equals("EquipmentFG"))
            {
                SetLayer(GameObject.Find("UserUI/Research/MainResearch/Equipment/Text"), old_layer);
            }
            SetLayer(this.gameObject, old_layer);
            if (isLastStep)
            {
                GuideInstance.Instance.SaveGuideStep();
            }
            Destroy(m_finger);
            Destroy(m_guide);
            Destroy(this);
        }
    }
   
}
