/*
 * Each time this object is enabled during the tutorial, it spawns the prefab for the current step,
 * for example step 3 gives m_guide[2], for steps up to 7.
 */
using UnityEngine;

public class GuideChoose : MonoBehaviour {
    public GameObject[] m_guide;
    void OnEnable()
    {
        #region[新手教學]
        if (GuideInstance.Instance.CheckGuide())
        {
            int guideStep = GuideInstance.Instance.GetGuideStep();
            if (guideStep <= 7)
            {
                if (m_guide[guideStep - 1] != null)
                {
                    Instantiate(m_guide[guideStep - 1]);
                }
            }
        }
        #endregion
    }
}
