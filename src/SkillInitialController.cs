/*
 * On Start, walks the item panel's direct children. It initialises each SkillEquipMsg and equips
 * any skill that has no _LK key in PlayerPrefs and is unequipped.
 */
using UnityEngine;

public class SkillInitialController : MonoBehaviour {

	public GameObject itemPanel;

	void Start () {
		GetSecondaryAttackMsg();
	}

	void GetSecondaryAttackMsg()
	{
		for (int i = 0; i < itemPanel.transform.childCount; i++) 
		{
			SkillEquipMsg skill = itemPanel.transform.GetChild(i).GetComponent<SkillEquipMsg>();
			if(skill != null)
			{
				skill.StartEquipMsg();
				// Uses the first five characters of m_id, e.g. "ABCDE9" gives "Skill_ABCDE_LK"; an
				// m_id shorter than five throws.
				string keyLk = "Skill_" + skill.m_id.Substring(0, 5) + "_LK";
				if(!PlayerPrefs.HasKey(keyLk))
				{
					Skill.Equip equip = skill.GetEquipState();
					if(equip == Skill.Equip.UNEQUIPPED)
					{
						skill.ChangeToEquip(false);
					}
				}
			}
		}
	}
}
