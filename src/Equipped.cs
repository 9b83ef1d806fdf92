using UnityEngine;

public class Equipped : MonoBehaviour {
	
	public int index;
	public SpriteText m_lv;
	public GameObject m_lvBG;
	public TextMesh m_name;
	
	/// <summary>
	/// Rereads the slot each time the object is enabled, so changes made while hidden show up.
	/// </summary>
	void OnEnable ()
	{
		GetSkill();
	}
	
	//技能更改
	void GetSkill()
	{
		string skillId = PlayerPrefs.GetString("sp_slot"+index+"_id");
		// An empty slot id means nothing equipped: the level badge is hidden.
		if(skillId.Equals(string.Empty))
		{
			m_lvBG.SetActive(false);
			m_name.text = "未装备";
		}
		else
		{
			m_lvBG.SetActive(true);
			int lv = 1;
			// A skill with no saved level is at level 1.
			m_lv.Text = "LV.1";
			//角色技能等级读取
			string playerSkillLvString = PlayerPrefs.GetString("PlayerSkiLevel");
			if(!playerSkillLvString.Equals(string.Empty))
			{
				// Saved levels are "id,level" pairs split by |; a pair without a comma throws.
				string[] playerSkillLvStringAry = playerSkillLvString.Split("|"[0]);		
				for(int i=0; i<playerSkillLvStringAry.Length; ++i)
				{
					string[] idAndLevel = playerSkillLvStringAry[i].Split(","[0]);
					if(GameElement.GetElement.GetSkillDefaultID(idAndLevel[0]).Equals(skillId))
					{
						m_lv.Text = "LV."+idAndLevel[1];
						lv = int.Parse(idAndLevel[1]);
					}
				}
			}
			else
			{
				// No saved levels at all: level 1.
				m_lv.Text = "LV.1";
			}
			
			// Levelled skills use consecutive ids: base id 3001 at level 3 loads 3003.
			Skill.SkillMsg tSkill = new Skill.SkillMsg((int.Parse(skillId)+lv-1).ToString());
			m_name.text = tSkill.GetName();
		}
	}
	
	
	// Use this for initialization
	void Start () {
		GetSkill();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
