/*
 * GameBegin enables the level start prompt and activates the in-game UI, hero and scene objects;
 * Dialog calls it once a plot ends or when there is none.
 */
using UnityEngine;

public class FinishDialog : MonoBehaviour {
    
    public GameObject m_ObjCamera;
    public GameObject m_InGameUIDemo;
    public GameObject m_ObjHero;
    public GameObject m_ObjJerryBase;
    public GameObject m_ObjLevelPromt;
    public GameObject m_ObjNvPu1;
    public GameObject m_ObjNvPu2;
    public GameObject m_ObjHuaPao;
    public void GameBegin(){
        m_ObjLevelPromt.GetComponent<StarStrike_StartLevelPrompt>().enabled = true;
        m_InGameUIDemo.SetActive(true);
        m_ObjHero.SetActive(true);
        m_ObjNvPu1.SetActive(true);
        m_ObjNvPu2.SetActive(true);
        m_ObjHuaPao.SetActive(true);
        m_ObjJerryBase.SetActive(true);
    }
}
