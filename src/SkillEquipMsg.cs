/*
 * Drives a single skill card in the skill list. It works out whether the skill is locked, equipped
 * or free, and sets the card's visuals, level, damage text and description from the current
 * level's skill data. Equipping goes through SelectIcon.AddIcon, and the chosen slot index is then
 * written to the PlayerPrefs keys "sp_slot{n}_mark", "_id" and "_cooldown". Removal comes back
 * from SelectIcon through ChangeToUnEquip, which clears those keys.
 */
using UnityEngine;

public class SkillEquipMsg: MonoBehaviour
{
	public GameObject m_SkillLevel;
	public GameObject m_SkillParameter;
	public TextMesh m_describe;
	public UIButton m_EquipButton;
	public UIButton m_EquipedButton;
	public GameObject m_Equipped;
	public GameObject m_CannotEquip;
	public GameObject m_BGBule;
	public GameObject m_BGPink;
	public TextMesh m_name;
	public SpriteText m_parameter;		//数值
	public SpriteText m_lv;
	public string m_index;			//索引号
	public string m_id;				//技能ID号
	public Skill.SkillMsg m_msg;	//技能属性
	public SelectIcon m_select;		//选中DDL容器
	private UserProfileManager user;
	public Material m_icon;			//技能icon材质
	public UIButton SkillType;

	//获取技能装备状态
	public Skill.Equip GetEquipState()
	{
		//等级不足
		if(user.getGameLevel() < m_msg.GetUnlockGrade())
		{
			// The unlock level comes from m_msg, so StartEquipMsg has to build m_msg before this
			// check.
			return Skill.Equip.LOCKED;
		}

		//已装备
		if(isEquip())
		{
			return Skill.Equip.EQUIPPED;
		}

		//未装备
		return Skill.Equip.UNEQUIPPED;
	}

	//是否已装备
	private bool isEquip()
	{
		// Only slots below the profile's slot count are checked.
		for(int i = 0; i < user.getTotalSpAttackSlot(); i++)
		{
			if(m_id.Equals(PlayerPrefs.GetString("sp_slot" + i + "_id")))
			{
				return true;
			}
		}
		return false;
	}

	void OnEnable() 
	{
		StartEquipMsg();

	}

	void Start()
	{
		StartEquipMsg();
	}
	
	void Awake()	
	{
		user = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		
	}
	//初始化技能信息
	public void StartEquipMsg()
	{
		//初始化变更技能等级文本显示
		user = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		// "PlayerSkiLevel" holds entries of the form "id,level" separated by "|". Level 1 is used
		// when no entry maps to m_id, and if several entries match, the last one wins.
		int skillLevel = 1;
		string savedLevels = PlayerPrefs.GetString("PlayerSkiLevel");
		if(!savedLevels.Equals(string.Empty))
		{
			string [] entries = savedLevels.Split('|');
			for(int i = 0; i < entries.Length; i++)
			{
				string [] skillByIDLevel = entries[i].Split(',');
				if(GameElement.GetElement.GetSkillDefaultID(skillByIDLevel[0]).Equals(m_id))
				{
					m_lv.Text = ("LV."+skillByIDLevel[1]);
					skillLevel = int.Parse(skillByIDLevel[1]);
				}
			}
		}
		else
		{
			
			m_lv.Text = ("LV.1");
		}

		// Example: an m_id of "10100" at level 3 gives skill id 10102; m_id must be numeric text.
		int levelSkillId = int.Parse(m_id) + skillLevel -1;
		m_msg = new Skill.SkillMsg(levelSkillId.ToString());  //按ID排序好为等级排序
		
		Skill.Equip state = GetEquipState();
		switch(state)
		{
		case Skill.Equip.UNEQUIPPED:
			m_Equipped.SetActive(false);
			m_BGBule.SetActive(false);
			m_EquipButton.gameObject.SetActive(true);
			m_CannotEquip.SetActive(false);
			m_BGPink.SetActive(true);
			m_icon.color = new Color(0.8f, 0.8f, 0.8f);
			break;
		case Skill.Equip.LOCKED:
			m_SkillLevel.SetActive(false);
			m_SkillParameter.SetActive(false);
			m_describe.text = ("准备中，"+m_msg.GetUnlockGrade()+"关登场，敬请期\n待哦~");
			m_Equipped.gameObject.SetActive(false);
			m_BGBule.SetActive(false);
			m_CannotEquip.gameObject.SetActive(true);
			m_BGPink.SetActive(true);
	
			m_icon.color = new Color(0.2f, 0.2f, 0.2f);
			
			break;
		case Skill.Equip.EQUIPPED:
			m_icon.color = new Color(0.8f, 0.8f, 0.8f);
			m_BGBule.SetActive(true);
			m_BGPink.SetActive(false);
			break;
		default:
			break;
		}
		
		m_name.text = m_msg.GetName();
		m_parameter.Text = m_msg.GetDamage2();
		SkillType.renderer.material.mainTexture = SkillEmphasisInit.GetSkillTexture(levelSkillId.ToString());
		// The newline at 24 is inserted before the one at 12 so that the earlier insert does not
		// shift the later position. A 30-character description becomes lines of 12, 12 and 6
		// characters.
		if (state != Skill.Equip.LOCKED) 
		{
			string des = m_msg.GetDescription();
			if (des.Length > 24) 
			{
				des = des.Insert(24, "\n");
			}
			if (des.Length > 12) 
			{
				des = des.Insert(12, "\n");
			}
			m_describe.text = des;
		}

		m_EquipButton.SetValueChangedDelegate(ChangeToEquip);
		m_EquipedButton.SetValueChangedDelegate(HasEquip);

	}
		
	void Update()
	{
	}

	private void DelSkill(int index)
	{
		PlayerPrefs.SetString("sp_slot" + index + "_mark", string.Empty);
		PlayerPrefs.SetString("sp_slot" + index + "_id", string.Empty);
		PlayerPrefs.SetString("sp_slot" + index + "_cooldown", string.Empty);
	}

	private bool AddSkill(int index)
	{
		// Always returns true.
		PlayerPrefs.SetString("sp_slot" + index + "_mark", m_index);
		PlayerPrefs.SetString("sp_slot" + index + "_id", m_id);
		PlayerPrefs.SetString("sp_slot" + index + "_cooldown", m_msg.GetCDTime().ToString());
		return true;
	}

	//删除技能列表
	public void ChangeToUnEquip(int index)
	{
		// Called by SelectIcon when a slot is emptied; it returns the card to the unequipped look
		// and clears the saved data for that slot.
		m_Equipped.SetActive(false);
		m_BGBule.SetActive(false);
		m_EquipButton.gameObject.SetActive(true);
		m_BGPink.SetActive(true);
		m_EquipButton.SetValueChangedDelegate(ChangeToEquip);
		DelSkill(index);
	}

	/// <summary>
	/// Click handler that tries to place this skill in the first free slot, with animation. A
	/// result of -1, whether the slots are full or the skill is already placed, plays an error
	/// sound and opens a dialog under the fifth ancestor transform.
	/// </summary>
	public void ChangeToEquip(IUIObject button)
	{
		int addIndex = m_select.AddIcon(m_id, true);
		if(addIndex > - 1)
		{
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_7") as AudioClip);
			m_Equipped.SetActive(true);
			m_BGBule.SetActive(true);
			m_EquipButton.gameObject.SetActive(false);
			m_BGPink.SetActive(false);
			AddSkill(addIndex);
			// The "_LK" key is built from the first five characters of the id and is written only
			// once.
			if (!string.IsNullOrEmpty(m_id) && m_id.Length >= 5) 
			{
				string keyLk = "Skill_" + m_id.Substring(0, 5) + "_LK";
				if (!PlayerPrefs.HasKey(keyLk)) 
				{
					PlayerPrefs.SetInt(keyLk, 1);
				}
			}
		}
		else
		{
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
			OpenDialog.OpenBySkill("你的技能槽已满，请移除技能后再选入新技能。(XXX)X", transform.parent.parent.parent.parent.parent);
		}
	}

	/// <summary>
	/// Clicking an already equipped card only plays a sound.
	/// </summary>
	public void HasEquip(IUIObject button)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_3") as AudioClip);
	}


	//读取已装备技能，进行图标填充
	public void ChangeToEquip(bool isAnim = true)
	{
		// Reloads the slot icons from PlayerPrefs before adding, so AddIcon sees the saved state;
		// unlike the click handler, a failure here does nothing.
		m_select.StartSelectIcon();
		int addIndex = m_select.AddIcon(m_id, isAnim);
		if(addIndex > - 1)
		{
			m_Equipped.SetActive(true);
			m_BGBule.SetActive(true);
			m_EquipButton.gameObject.SetActive(false);
			m_BGPink.SetActive(false);
			if (AddSkill(addIndex) && !string.IsNullOrEmpty(m_id) && m_id.Length >= 5) 
			{
				string keyLk = "Skill_" + m_id.Substring(0, 5) + "_LK";
				if (!PlayerPrefs.HasKey(keyLk)) 
				{
					PlayerPrefs.SetInt(keyLk, 1);
				}
			}
		}
	}
}
