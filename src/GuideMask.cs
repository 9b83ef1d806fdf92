/*
 * Starts the masking or masked animation clip on this object, as a coroutine through
 * GuideInstance.
 */
using UnityEngine;

public class GuideMask : MonoBehaviour {

    public void MaskStart()
    {
        StartCoroutine(GuideInstance.Instance.Play(this.animation, "masking"));
    }

    public void MaskClose()
    {
        StartCoroutine(GuideInstance.Instance.Play(this.animation, "masked"));
    }
}
