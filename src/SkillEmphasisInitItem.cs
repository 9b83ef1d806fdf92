/*
 * Fills a scrolling list for the skill IDs from PreparationSceneController.ReturnSkill using the
 * "PlayerSkill" preference. That preference is a '|'-joined list of "id,level,third field" entries
 * and is also written by SkillEmphasisControl. Awake seeds it when the key is missing, with level
 * 1 and each skill's image name, then caches each scroll child's texts and type renderer. Start
 * sets the name, description, level, the third field as attack text and a type texture for each
 * skill.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillEmphasisInitItem : MonoBehaviour {
	//Store PlayerSkill
	private const string LEVEL_KEY = "PlayerSkill";
	
	/// <summary>
	/// Level written for every skill when the preference is seeded.
	/// </summary>
	private const string DEF_LEVEL = "1";
	
	private const int SKILL_ID = 0;
	private const int SKILL_VALUE = 1;
	private const int SKILL_ATK = 2;

	public Transform scroll;
	private Transform[] scroll_items;

	//技能的id
	private int[] m_skill;
	//存取技能資訊的字串
	private string value;
	//調用playerPrefs
	private string[] playerPrefStr;
	

    /// <summary>
    /// namelist
    /// </summary>
    private List<TextMesh> nameList = new List<TextMesh>();
	/// <summary>
	/// ATKList
	/// </summary>
	private List<TextMesh> ATKList = new List<TextMesh>();
	/// <summary>
	/// lvlist
	/// </summary>
	private List<TextMesh> lvList = new List<TextMesh>();
    /// <summary>
    /// deslist
    /// </summary>
    private List<TextMesh> desList = new List<TextMesh>();
	/// <summary>
	/// mrlist
	/// </summary>
	private List<MeshRenderer> rendererList = new List<MeshRenderer>();
	
	void Awake () {
		m_skill = PreparationSceneController.ReturnSkill();
		int i = 0;
		// Sized to the skill count; scroll must not have more children than that, and children
		// pair with skill IDs by order.
		scroll_items = new Transform[m_skill.Length];
		//調用滾動
		foreach (Transform item in scroll) {
			scroll_items[i] = item;
			i++;
		}
		
		//初始化存取資訊
		if(!PlayerPrefs.HasKey(LEVEL_KEY)){
			// Only a missing key triggers seeding; a present but empty value is split as is.
			InitPlayerPrefsValue();
			PlayerPrefs.SetString(LEVEL_KEY, value);
		}else{
			value = PlayerPrefs.GetString(LEVEL_KEY);
		}
		//分割playerPrefs的資訊
		playerPrefStr = value.Split('|');
		for (int j=0; j<scroll_items.Length; j++) {
			nameList.Add(scroll_items[j].transform.FindChild("Substance").FindChild("SkillName").FindChild("Name").GetComponent<TextMesh>());
			ATKList.Add(scroll_items[j].transform.FindChild("Substance").FindChild("SkillATK").FindChild("ATK").GetComponent<TextMesh>());
			lvList.Add(scroll_items[j].transform.FindChild("Substance").FindChild("SkillLv").FindChild("Current").GetComponent<TextMesh>());
			// Descriptions go to the Substance/Name text.
			desList.Add(scroll_items[j].transform.FindChild("Substance").FindChild("Name").GetComponent<TextMesh>());
			rendererList.Add (scroll_items[j].transform.FindChild("Substance").FindChild("SkillATK").FindChild("SkillType").GetComponent<MeshRenderer>());
		}
	}
	
	void Start () {
		for (int j=0; j<m_skill.Length; j++) {
			string skillName = UserFile.Instance.ReadString(m_skill[j].ToString(), "SkillName", UserFile.Instance.m_hasSkillDicContent);
			string skillImg = UserFile.Instance.ReadString(m_skill[j].ToString(), "Image", UserFile.Instance.m_hasSkillDicContent);
			// A description of 10 characters or more breaks after its 10th; a shorter one stays whole.
			string skillDes = UserFile.Instance.ReadString(m_skill[j].ToString(), "Description", UserFile.Instance.m_hasSkillDicContent);
			if (skillDes.Length >= 10) skillDes = skillDes.Insert(10, "\n");
			string skillType = UserFile.Instance.ReadString(m_skill[j].ToString(), "SkillType", UserFile.Instance.m_hasSkillDicContent);
			nameList[j].text = skillName;
			desList[j].text = skillDes;
			// Each entry needs at least three comma fields; field 2 is shown as the attack.
			string[] fields = playerPrefStr[j].Split(',');
			lvList[j].text = fields[1];
			ATKList[j].text = fields[2];
			
			// Types 4 to 6 reuse the textures of types 1 to 3; for example, "5" loads SkillType2.
			switch(skillType) { 
			case "1":
				rendererList[j].material.mainTexture = Resources.Load("SkillType1") as Texture;
				break; 
			case "2": 
				rendererList[j].material.mainTexture = Resources.Load("SkillType2") as Texture;
				break; 
			case "3":
				rendererList[j].material.mainTexture = Resources.Load("SkillType3") as Texture;
				break;
			case "4":
				rendererList[j].material.mainTexture = Resources.Load("SkillType1") as Texture;
				break;
			case "5":
				rendererList[j].material.mainTexture = Resources.Load("SkillType2") as Texture;
				break;
			case "6":
				rendererList[j].material.mainTexture = Resources.Load("SkillType3") as Texture;
				break;
			default:
				rendererList[j].material.mainTexture = Resources.Load("SkillType") as Texture;
				break;
			}
		}
	}
	
	/// <summary>
	/// 初始化PlayerPrefs
	/// </summary>
	private void InitPlayerPrefsValue(){
		//技能id + "," + 技能等級 + "," + 技能圖片名稱(-1設為空)
		for (int j=0; j<m_skill.Length; j++) {
			string skillImg = UserFile.Instance.ReadString(m_skill[j].ToString(), "Image", UserFile.Instance.m_hasSkillDicContent);
			// An image of -1 is saved as an empty third field; for example, IDs 11 and 12 with
			// images a and -1 give "11,1,a|12,1,".
			if (skillImg == "-1"){
				skillImg = string.Empty;
			}
			value += m_skill[j];
			value += "," + DEF_LEVEL;
			value = value + "," + skillImg;
			if (j != m_skill.Length - 1) {
				value += "|";
			}
		}
	}
}
