/*
 * On Start it publishes itself in ins, registers the Hero object on the JERRY side, and creates
 * and loads one skill for it. Each frame it copies the TOM and JERRY lists and the last TOM id
 * from CharacterList into public fields. OnGUI prints the two message strings as labels.
 */
using System.Collections.Generic;
using UnityEngine;
using Skill;

public class ReleaseSkillByKeyboard : MonoBehaviour
{
    public static ReleaseSkillByKeyboard ins;

    public GameObject m_objHero;

    public string m_Msg = string.Empty;
    public string m_Msg2 = string.Empty;
    public string m_lastID = null;

    public List<GameObject> toms;
    public List<GameObject> jerrys;

    // test
    private Skill.SkillBase my_skb = null;

    public void SetMsg(string msg)
    {
        m_Msg = msg;
    }

    void OnGUI()
    {
        GUI.skin.label.fontSize = 20;
        GUILayout.Label(m_Msg);
        GUILayout.Label(m_Msg2);
    }

    void Start()
    {
        ins = this;
        m_objHero = GameObject.Find("Hero");
        CharacterList.getCharacterList().addJerrys(m_objHero);

        // test
        my_skb = new Skill.SkillBase("90002001", m_objHero);
        my_skb.SkillLoad();
    }

    void Update()
    {
        toms = CharacterList.getCharacterList().GetToms();
        jerrys = CharacterList.getCharacterList().GetJerrys();
        m_lastID = CharacterList.m_lastTomID;
    }
}
