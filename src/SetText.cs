/*
 * Test script run at start: overwrites the saved "Material" string, loads it into MaterialControl,
 * calls AddData(3, 10) and logs what is stored afterwards.
 */
using UnityEngine;
using System.Text;

public class SetText : MonoBehaviour
{
    private MaterialControl m_MaterialControl;
    void Start()
    {

        PlayerPrefs.SetString("Material", "1'5;2'6;3'7;4'8");

        m_MaterialControl = MaterialControl.instance;

        m_MaterialControl.ReadData();

        m_MaterialControl.AddData(3, 10);

        string s = PlayerPrefs.GetString("Material");

        Debug.Log("s=" + s);
    }
}
