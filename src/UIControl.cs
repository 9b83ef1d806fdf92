/*
 * Runs a cooldown on the skill button under trans's child "0". Init wires the button's click to
 * Click once, and Click raises the overlay to full height and disables the button's collider. Each
 * Update then shrinks the overlay's y scale until it is no longer above 0, and at that point the
 * collider is re-enabled.
 */
using UnityEngine;

public class UIControl : MonoBehaviour {

    public Transform trans;
    private Transform child;
    private Transform overlay; 
    private UIButton button; 
    private float skillTime;
    private bool skillCD;
	// Use this for initialization
	void Start () {
        skillCD = false;
	}
	
    void Init()
    {
        // The null checks make the wiring run only on the first Update.
        if (child == null && overlay == null)
        {
            child = trans.Find("0");
            foreach (Transform ch in child)
            {
                ch.collider.enabled = false; 
            }
            overlay = child.Find("Overlay");
            button = child.GetComponent<UIButton>();
            button.scriptWithMethodToInvoke = this;
            button.methodToInvoke = "Click";
            overlay.localScale = new Vector3(overlay.localScale.x, 0, overlay.localScale.z);
        }
    }
	void Update () {
        Init();
        if (overlay.localScale.y >0)
        {
            // The step is per frame, not per second: starting from 1 it takes 500 frames, about 8
            // seconds at 60 fps.
            skillTime -= 0.002f; 
            overlay.localScale = new Vector3(overlay.localScale.x, skillTime, overlay.localScale.z);
        }
        else
        {
            if (skillCD)
            {  
                child.collider.enabled = true;
                overlay.localScale = new Vector3(overlay.localScale.x, (0), overlay.localScale.z);
                skillCD = false;
            }
        }
	}

    void Click()
    {
        skillTime = 1;
        overlay.localScale = new Vector3(overlay.localScale.x,skillTime, overlay.localScale.z);
        child.collider.enabled = false;
        skillCD = true;
    }
}
