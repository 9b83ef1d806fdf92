/*
 * Turns the pointing finger's child transform to one of three orientations chosen by FingerState.
 */
using UnityEngine;

public class GuideFinger : MonoBehaviour {
    public Transform m_finger;

    public enum FingerState
    {
        Base,
        Left,
        Right
    }

    public void SetFinger(FingerState finger)
    {
        // Base is 0°, Left is 135° mirrored on x, and any other state is 230°. Only Left changes
        // the scale; the others keep the prefab's scale.
        if (finger == FingerState.Base)
        {
            m_finger.eulerAngles = new Vector3(0f, 0f, 0f);
            m_finger.localPosition = new Vector3(0f, 0f, 0f);
        }
        else if (finger == FingerState.Left)
        {
            m_finger.eulerAngles = new Vector3(0f, 0f, 135f);
            m_finger.localScale = new Vector3(-1f, 1f, 1f);
            m_finger.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            m_finger.eulerAngles = new Vector3(0f, 0f, 230f);
            m_finger.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
}
