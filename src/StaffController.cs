/*
 * Puts the "Content" entry for ID "1" from UserFile's staff dictionary into a text field when the
 * object starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffController : MonoBehaviour
{
    private Dictionary<string, string[]> staffContent;
    private Dictionary<string, Dictionary<string, string>> staffDicContent;

    public SpriteText content;
    public UIScrollList scrollList;

    string ID = "1";

    void Start()
    {
        staffDicContent = UserFile.Instance.m_hasStaffDicContent;
        content.Text = UserFile.Instance.ReadString(ID, "Content", staffDicContent);
        // Turning the scroll list off and on again makes its components receive OnDisable and
        // OnEnable after the text has changed.
        scrollList.gameObject.SetActive(false);
        scrollList.gameObject.SetActive(true);
    }
}
