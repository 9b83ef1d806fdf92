/*
 * Two buttons share one click handler that tells them apart by the clicked control's name: the
 * open button instantiates the staff window prefab once, and the close button finds the window by
 * name and destroys it.
 */
using UnityEngine;
using System;
using System.Net.NetworkInformation;

public class EventController : MonoBehaviour {
    public UIButton openBtn;
    public UIButton closeBtn;
    public GameObject staffWindow;
    UnityEngine.Object staffWindowInstance;

    void Start()
    {
        if (openBtn != null)
        {
            openBtn.SetValueChangedDelegate(OnBtnClick);
        }
        if (closeBtn != null)
        {
            closeBtn.SetValueChangedDelegate(OnBtnClick);
        }
        
    }

    private void OnBtnClick(IUIObject obj)
    {
        if (obj.name == "StaffWindowOpen")
        {
            if (staffWindowInstance == null)
            {
                staffWindowInstance = Instantiate(staffWindow);
            }
        }
        else if (obj.name == "StaffWindowClose")
        {
            // Unity names an instantiated copy after its source with "(Clone)" appended, so this
            // lookup matches only a copy of a prefab named StaffWindow.
            GameObject window = GameObject.Find("StaffWindow(Clone)");
            if (window != null)
            { 
                Destroy(window);
            }
        }
    }
}
