/*
 * Keeps the three or four equipped-skill slot icons in line with the skill cards and with the slot
 * ids saved in PlayerPrefs. A slot counts as empty when its material's texture is m_none.
 * m_texture[j], m_skillId[j] and m_equip[j] are parallel arrays that describe skill j. AddIcon
 * fills the first empty slot. The DelIcon handlers empty a slot through SetTexture, which tells
 * the matching SkillEquipMsg to clear the saved slot. After a slot shader change,
 * ChangeShaderTypeAdd and ChangeShaderTypeDel finish the work on the material that SetTexture last
 * touched.
 */
using UnityEngine;

public class SelectIcon : MonoBehaviour
{
	public Shader shaderType;
	public Shader beforeShaderType;
	public GameObject bzPrefab;
	public Material[] m_material;							//图片正常状态
	public Texture[] m_texture;								//选中图片
	public Texture m_none;									//未选中图片
	public UIButton[] m_del;								//删除图标按钮
	public SkillEquipMsg[] m_equip;							//选中技能Prefab，改变显示状态
	public string[] m_skillId;								//选中技能ID
	private UserProfileManager user;
	/// <summary>
	/// Set to true when the profile has more than three slots; nothing here sets it back to false.
	/// </summary>
	public bool m_isFour = false;							//有4槽
	public GameObject target1;
	public GameObject target2;
	public GameObject target3;
	public GameObject target4;
	public static SelectIcon ins;

	private Vector3 goPs;
	public bool isAdd = true;
	private bool isNeedAni;
	void OnEnable()
	{
		StartSelectIcon();
		
	}
	// Use this for initialization
	void Start ()
	{
		// All four materials start with the normal shader, so m_material must hold at least four
		// entries.
		ins = this;
		m_material[0].shader = beforeShaderType;
		m_material[1].shader = beforeShaderType;
		m_material[2].shader = beforeShaderType;
		m_material[3].shader = beforeShaderType;

		StartSelectIcon();
	}

	public void StartSelectIcon()
	{
		user = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();

		//get已选技能名称，并替换图标，由于无法纪录图标状态，事当时不可删除
		for(int i = 0; i < user.getTotalSpAttackSlot(); i++)
		{
			// A saved id that matches no entry in m_skillId leaves that slot's texture unchanged.
			string id = PlayerPrefs.GetString("sp_slot" + i + "_id");
			if(id.Equals(string.Empty))
			{
				m_material[i].mainTexture = m_none;
				m_del[i].gameObject.SetActive(false);
			}
			else
			{
				for(int j = 0; j < m_skillId.Length; j++)
				{
					if(id.Equals(m_skillId[j]))
					{
						m_material[i].mainTexture = m_texture[j];
					}
				}
			}
		}

		//是否4槽
		if(user.getTotalSpAttackSlot() > 3)
		{
			m_isFour = true;
		}

		m_del[0].SetValueChangedDelegate(DelIcon0);
		m_del[1].SetValueChangedDelegate(DelIcon1);
		m_del[2].SetValueChangedDelegate(DelIcon2);
		// The fourth delete button may be null, and its handler is only wired when it is present.
		if (m_del[3] != null)
		{
			m_del[3].SetValueChangedDelegate(DelIcon3);
		}

	}

	//添加图标，添加结束前不可再次添加
	public int AddIcon(string id, bool doAnim = true)
	{
		// Returns the slot index that was filled, or -1 in three cases: no empty slot, an id that
		// is not in m_skillId, or a skill that is already shown in any slot. Example: slot 0 is
		// filled, slot 1 is empty and id equals m_skillId[2]; if no material shows m_texture[2],
		// slot 1 gets that texture and 1 is returned.
		isNeedAni = doAnim;
		for( int i = 0; i < 4; i ++)
		{
			if(!m_isFour && i == 3)
			{
				break;
			}
			//是否可添加
			if(m_material[i].mainTexture.Equals(m_none))
			{
				for(int j = 0; j < m_skillId.Length; j++)
				{
					if(id.Equals(m_skillId[j]))
					{
						for(int m = 0; m < m_material.Length; m ++)
						{
							// The duplicate check covers every material in m_material, including
							// the fourth slot when only three slots are in use.
							if(m_material[m].mainTexture.Equals(m_texture[j]))
							{
								return -1;
							}
						}
						SetTexture(m_material[i], m_texture[j], -1);
						m_del[i].gameObject.SetActive(true);
						if (isNeedAni)
						{
							MakePrefab(i);
						}
						return i;
					}
				}
			}
		}
		return -1;
	}

	public void ResetCol() {
		m_material[0].shader = beforeShaderType;
		m_material[1].shader = beforeShaderType;
		m_material[2].shader = beforeShaderType;
		m_material[3].shader = beforeShaderType;
	}
	//删除图标
	public void DelIcon0(IUIObject button)
	{
		// Each handler empties only its own slot. SetTexture uses the slot index to clear the
		// saved slot data and to update the matching skill card.
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_7") as AudioClip);
		SetTexture(m_material[0], m_none, 0);
		m_del[0].gameObject.SetActive(false);
	}

	public void DelIcon1(IUIObject button)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_7") as AudioClip);
		SetTexture(m_material[1], m_none, 1);
		m_del[1].gameObject.SetActive(false);
	}

	public void DelIcon2(IUIObject button)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_7") as AudioClip);
		SetTexture(m_material[2], m_none, 2);
		m_del[2].gameObject.SetActive(false);
	}

	public void DelIcon3(IUIObject button)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_7") as AudioClip);
		SetTexture(m_material[3], m_none, 3);
		m_del[3].gameObject.SetActive(false);
	}

	//图标切换方法
	private void SetTexture(Material material, Texture texture, int index)
	{
		// The material is remembered so that ChangeShaderTypeAdd and ChangeShaderTypeDel can act
		// on it later.
		theMaterial = material;
		// A non-negative index means removal. The slot keeps showing the skill texture with
		// shaderType until ChangeShaderTypeDel swaps in m_none. If the slot already shows m_none,
		// none of these steps run.
		if (index >= 0)
		{
			for (int i = 0; i < m_texture.Length; i++)
			{
				if (material.mainTexture.Equals(m_texture[i]))
				{
					isAdd = false;
					m_equip[i].ChangeToUnEquip(index);
					material.shader = shaderType;
					MakePrefab(index);
				}
			}
		}
		else
		{
			material.mainTexture = texture; //不播动画时也填充图标，否则该槽仍显示为空
			if (isNeedAni)
			{
				// Only the animated add switches to shaderType; ChangeShaderTypeAdd later puts
				// beforeShaderType back.
				isAdd = true;
				material.mainTexture = texture;
				material.shader = shaderType;
			}
		}
	}

	public void MakePrefab(int index)
	{
		// The effect is placed under the target for the slot, 10 units forward on local z; any
		// index other than 0 to 2 goes under target4.
		GameObject bz = (GameObject)Instantiate(bzPrefab);
		switch (index)
		{
		case 0:
			bz.transform.parent = target1.transform;
			bz.transform.localPosition = new Vector3(0,0,-10);
			break;
		case 1:
			bz.transform.parent = target2.transform;
			bz.transform.localPosition = new Vector3(0,0,-10);
			break;
		case 2:
			bz.transform.parent = target3.transform;
			bz.transform.localPosition = new Vector3(0,0,-10);
			break;
		default:
			bz.transform.parent = target4.transform;
			bz.transform.localPosition = new Vector3(0,0,-10);
			break;
		}
	}

	private Material theMaterial;
	public void ChangeShaderTypeAdd()
	{
		theMaterial.shader = beforeShaderType;
	}

	public void ChangeShaderTypeDel()
	{
		// Completes a removal by marking the slot empty and putting the normal shader back on all
		// four materials.
		theMaterial.mainTexture = m_none;
		ResetCol();
	}
}
