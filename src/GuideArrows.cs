/*
 * Tutorial step that points an arrow at a named UI object for a fixed time. Start schedules
 * everything with Invoke, timed from Start: SetGuideArrows after m_DelyTime, CloseGuideArrows
 * m_time later, and optional mask open and close at their own times. SetGuideArrows stores
 * m_target and old_layer, which CloseGuideArrows reads back, so the close must come after the set.
 * Destroying this object instantiates next.
 */
using UnityEngine;

public class GuideArrows : MonoBehaviour
{
    public string m_name;
    public Vector3 pos;
    public Vector3 direction;
    public GameObject next;
    public float m_time;
    public float m_DelyTime;
    public GameObject m_target;
    public GameObject m_arrows;
    //old_layer
    public LayerMask old_layer;
    public GameObject m_mask;

    public bool m_MaskOn;
    public float m_MaskOnTime;

    public bool m_MaskOff;
    public float m_MaskOffTime;

    // Use this for initialization
    void Start()
    {
        this.transform.parent = GameObject.Find("UserUI").transform;
        this.transform.position = Vector3.zero;
        this.transform.localScale = new Vector3(1, 1, 1);
        Invoke("SetGuideArrows", m_DelyTime);
        // The arrow is shown for m_time seconds, e.g. m_DelyTime 1 and m_time 3 show it at 1s and
        // remove it at 4s.
        Invoke("CloseGuideArrows", m_time + m_DelyTime);

        // Looked up once here; OpenMask and CloseMask both depend on it.
        m_mask = GameObject.Find("Masking");

        if (m_MaskOn)
        {
            Invoke("OpenMask", m_MaskOnTime);
        }

        if (m_MaskOff)
        {
            Invoke("CloseMask", m_MaskOffTime);
        }

    }
    public bool isLastStep;

    // Update is called once per frame
    void Update()
    {

    }

    public void CloseGuideArrows()
    {
        // An empty m_name means no target; only the arrow is shown and no layer changes.
        if (m_name != string.Empty)
        {
            SetLayer(m_target, old_layer);
        }
        if (isLastStep)
        {
            GuideInstance.Instance.SaveGuideStep();
        }
        Destroy(m_arrows);
        Destroy(this.gameObject);
    }

    public void SetGuideArrows()
    {
        if (m_name != string.Empty)
        {
            m_target = GameObject.Find(m_name);
            // Only the root object's layer is saved; on close, SetLayer gives every descendant
            // this same value.
            old_layer = m_target.layer;

        }

        if (m_name != string.Empty)
        {
            // Moving the target to the "Guide" layer is meant to lift it out of the mask's effect.
            SetLayer(m_target, LayerMask.NameToLayer("Guide"));
        }
        m_arrows = Instantiate(Resources.Load("Boult")) as GameObject;

        m_arrows.transform.parent = GameObject.Find("UserUI").transform;
        m_arrows.transform.localPosition = pos;
        m_arrows.transform.localScale = new Vector3(1, 1, 1);
        // direction is read as Euler angles in degrees and sets the world rotation.
        m_arrows.transform.rotation = Quaternion.Euler(direction);

		StartCoroutine(GuideInstance.Instance.Play(m_arrows.GetComponent<Animation>(), "boult",false, null));

    }

    /// <summary>
    /// Recurses depth-first through all descendants, giving each the same layer.
    /// </summary>
    public void SetLayer(GameObject gobj, LayerMask layer)
    {
        gobj.layer = layer;

        if (gobj.transform.childCount > 0)
        {
            foreach (Transform t in gobj.transform)
            {
                SetLayer(t.gameObject, layer);
            }
        }

    }

    public void OpenMask()
    {
        m_mask.GetComponent<GuideMask>().MaskStart();
    }

    public void CloseMask()
    {
        m_mask.GetComponent<GuideMask>().MaskClose();
    }

    void OnDestroy()
    {
        if (next != null)
        {
            Instantiate(next);
        }
    }
}
