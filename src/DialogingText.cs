/*
 * Dialog that shows a text message; when its button is pressed it plays the "Dialoging2_2"
 * animation, then after m_DelyTime seconds saves progress if this is the last step, optionally
 * closes the mask, and destroys the guide object and itself.
 */
using UnityEngine;

public class DialogingText : MonoBehaviour {

    public TextMesh m_text;
    public UIButton m_buttom;
    public GameObject m_guide;
    public bool m_MaskOff;

    public float m_DelyTime;
    // Use this for initialization
    void Start()
    {
        m_buttom.SetValueChangedDelegate(BtnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BtnClick(IUIObject obj)
    {
		StartCoroutine(GuideInstance.Instance.Play(this.animation, "Dialoging2_2",false, null));
        // Invoke finds CloseMask by its string name, so renaming the method breaks this without a
        // compile error.
        Invoke("CloseMask", m_DelyTime);
    }

    public void SetMsg(string msg)
    {
        m_text.text = msg;
    }

    public bool isLastStep;
    public void CloseMask()
    {
        if (isLastStep)
        {
            GuideInstance.Instance.SaveGuideStep();
        }

        if (m_MaskOff)
        {

            // A GameObject named "Masking" with a GuideMask must exist, or this throws.
            GameObject.Find("Masking").GetComponent<GuideMask>().MaskClose();
        }
        Destroy(m_guide);
        Destroy(this.gameObject);

    }
}
