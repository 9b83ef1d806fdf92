/*
 * Holds references to the skill list and selected-skill objects, with no behaviour of its own.
 */
using UnityEngine;

public class SkillUIControl : MonoBehaviour 
{
	public GameObject m_skillList;
	public GameObject m_selected;
}
