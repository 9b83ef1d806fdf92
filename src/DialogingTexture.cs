/*
 * Dialog that shows a copy of a given texture object and closes the same way as the text dialog.
 * Pressing the button plays "Dialoging2_2", and CloseMask runs m_DelyTime seconds later to save
 * progress on the last step, close the mask if asked, and destroy m_guide and this object.
 */
using UnityEngine;

public class DialogingTexture : MonoBehaviour
{

    public Transform m_blog;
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

    public void SetTexture(GameObject texture)
    {
        // Each call adds another copy under m_blog; earlier copies are not removed.
        GameObject copy = Instantiate(texture) as GameObject;
        copy.transform.parent = m_blog;
        // The copy sits at the m_blog origin, moved -1 on local z, at unit scale.
        copy.transform.localPosition = new Vector3(0, 0, -1);
        copy.transform.localScale = new Vector3(1, 1, 1);
    }

    public void BtnClick(IUIObject obj)
    {
		StartCoroutine(GuideInstance.Instance.Play(this.animation, "Dialoging2_2",false, null));
        // CloseMask is called by name after the delay, so the animation has that long to play.
        Invoke("CloseMask", m_DelyTime);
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
            GameObject.Find("Masking").GetComponent<GuideMask>().MaskClose();
        }
        Destroy(m_guide);
        Destroy(this.gameObject);

    }
}
