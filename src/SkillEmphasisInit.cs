/*
 * Shows the skill cards under skills from the "PlayerSkiLevel" preference, a '|'-joined list of
 * "id,level" entries that ResearchControl rewrites after upgrades. Awake seeds it on first use
 * with each child's name at level 1, renames each child to its stored ID and caches the child
 * widgets. OnEnable rereads it every time and fills names, wrapped descriptions, levels, icons,
 * type icons and attacks from UserFile's skill table. It also greys out skills whose UnlockGrade
 * is above the player's game level. GetSkillTexture maps a skill type code to a texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillEmphasisInit : MonoBehaviour {
	// PlayerPrefs Key
	private const string LEVEL_KEY = "PlayerSkiLevel";
	// 試煉ITEM ID
	private List<Transform> skillsList;
	public Transform skills;
	// Store PlayerSkill
	private string value = string.Empty;
	// PlayerLevelData id
	private const int SKILL_ID = 0;
	// PlayerLevelData level
	private const int SKILL_LEVEL = 1;

	/// <summary>
	/// namelist
	/// </summary>
	private List<TextMesh> nameList = new List<TextMesh> ();
	/// <summary>
	/// ATKList
	/// </summary>
	private List<SpriteText> ATKList = new List<SpriteText> ();
	/// <summary>
	/// lvlist
	/// </summary>
	private List<SpriteText> lvList = new List<SpriteText> ();
	/// <summary>
	/// deslist
	/// </summary>
	private List<TextMesh> desList = new List<TextMesh> ();
	private List<UnityEngine.MeshRenderer> skillIconList = new List<UnityEngine.MeshRenderer>();
	private List<UnityEngine.MeshRenderer> typeIconList = new List<UnityEngine.MeshRenderer>();
	private List<GameObject> buttonList = new List<GameObject>();
	private UserProfileManager userProfile;
	/// <summary>
	/// Read only in Awake, so later enables keep using the level captured then.
	/// </summary>
	private int gameLevel;

	void Awake () {
		userProfile = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		gameLevel = userProfile.getGameLevel();

		skillsList = new List<Transform> ();
		foreach (Transform skill in skills) {
			skillsList.Add(skill);
		}

		//若第一次進入則存取
		if (!PlayerPrefs.HasKey (LEVEL_KEY)
		    || PlayerPrefs.GetString (LEVEL_KEY) == string.Empty) {
			// An absent or empty preference is seeded; value starts empty, so the built string
			// holds only the new entries.
			InitPlayerPrefsValue ();
			PlayerPrefs.SetString (LEVEL_KEY, value);
		} else {
			value = PlayerPrefs.GetString (LEVEL_KEY);
		}

		// The stored string needs at least as many '|' entries as skills has children, since they
		// are matched by index.
		string[] playerPrefStr = value.Split ('|');
		
		for (int i=0; i<skillsList.Count; i++) {
			nameList.Add (skillsList [i].transform.FindChild ("Substance").FindChild ("SkillName").FindChild ("Name").GetComponent<TextMesh> ());
			ATKList.Add (skillsList [i].transform.FindChild ("Substance").FindChild ("SkillATK").FindChild ("ATK").GetComponent<SpriteText> ());
			lvList.Add (skillsList [i].transform.FindChild ("Substance").FindChild ("SkillLv").FindChild ("Current").GetComponent<SpriteText> ());
			desList.Add (skillsList [i].transform.FindChild ("Substance").FindChild ("Describe").GetComponent<TextMesh>());
			typeIconList.Add (skillsList [i].transform.FindChild ("Substance").FindChild ("SkillATK").FindChild ("SkillType").GetComponent<UnityEngine.MeshRenderer>());
			skillIconList.Add (skillsList [i].transform.FindChild ("Substance").FindChild ("SkillPic").GetComponent<UnityEngine.MeshRenderer>());
			buttonList.Add(skillsList[i].transform.FindChild("Substance").FindChild("UpgradeButton").gameObject);

			string[] itemStr = playerPrefStr [i].Split (',');
			// Renaming each child to its stored ID lines the names up with the saved string and
			// with the background check in OnEnable.
			skillsList [i].transform.name = itemStr [0];
		}
	}

	void OnEnable () {
		// Reread on every enable, so levels saved by ResearchControl while the screen was hidden
		// are shown.
		value = PlayerPrefs.GetString (LEVEL_KEY);
		string[] playerPrefStr = value.Split ('|');
		for (int i=0; i< skillsList.Count; i++) {
			string[] itemStr = playerPrefStr[i].Split (',');
			string id = itemStr [0];
			string skillName;
			string skillDes;
			string skillIcon;
			// A skill is unlocked when UnlockGrade is at most gameLevel; for example, grade 3 with
			// game level 5.
			if(int.Parse(UserFile.Instance.ReadString (id, "UnlockGrade", UserFile.Instance.m_hasSkillDicContent))<=gameLevel){
				skillDes = UserFile.Instance.ReadString (id, "Description", UserFile.Instance.m_hasSkillDicContent);
				//十個字一換行
				if (skillDes.Length > 10 && skillDes.Length <= 20) {
					// Descriptions wrap every ten characters, so 15 characters become lines of 10
					// and 5.
					skillDes = skillDes.Insert(10, "\n");
				} else if (skillDes.Length > 20) {
					skillDes = skillDes.Insert(10, "\n");
					// The second break goes at 21 because the first newline shifted the text by
					// one, so 25 characters split into 10, 10 and 5.
					skillDes = skillDes.Insert(21, "\n");
				}
				skillsList[i].FindChild("Substance").FindChild("NotYetOpen").gameObject.SetActive(false);
				//技能升级
				skillsList[i].FindChild("Substance").FindChild("UpgradeButton").gameObject.SetActive(true);
				//技能攻击力
				skillsList[i].FindChild("Substance").FindChild("SkillATK").gameObject.SetActive(true);
				// A white tint shows the icon at full colour; locked skills get a half grey tint
				// instead.
				skillsList[i].FindChild("Substance").FindChild("SkillPic").transform.renderer.material.color = new Color(1, 1, 1);
			}
			else{
				// Locked skills show the unlock stage in the description and hide the upgrade
				// button and attack.
				skillDes = "准备中," + UserFile.Instance.ReadString (id, "UnlockGrade", UserFile.Instance.m_hasSkillDicContent) + "关登场敬请期\n待哦";
				skillsList[i].FindChild("Substance").FindChild("NotYetOpen").gameObject.SetActive(true);
				skillsList[i].FindChild("Substance").FindChild("UpgradeButton").gameObject.SetActive(false);
				skillsList[i].FindChild("Substance").FindChild("SkillATK").gameObject.SetActive(false);
				skillsList[i].FindChild("Substance").FindChild("SkillPic").transform.renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
			}
			
			skillName = UserFile.Instance.ReadString(id, "SkillName", UserFile.Instance.m_hasSkillDicContent);
			skillIcon = UserFile.Instance.ReadString(id, "Icon", UserFile.Instance.m_hasSkillDicContent);
			
			//技能名稱
			nameList [i].text = skillName;
			//技能描述
			desList [i].text = skillDes;
			//技能等級
			lvList [i].Text = itemStr [SKILL_LEVEL];
			
			//技能圖示
			skillIconList[i].material.mainTexture = Resources.Load(skillIcon) as Texture;
			//skill type
			typeIconList[i].material.mainTexture = GetSkillTexture(id);
			//技能攻擊力
			ATKList [i].text = SkillUpgrade.GetValue(id);

			//最大等级
			if (int.Parse(lvList[i].text) >= int.Parse(UserFile.Instance.ReadString(id, "MaxLv", UserFile.Instance.m_hasSkillDicContent))) {
				// A level at or above MaxLv hides the upgrade button, even for a skill just shown
				// as unlocked.
				buttonList[i].SetActive(false);
			}
		}
		// Every card first gets the plain background, so an earlier highlight is cleared.
		foreach (Transform skill in skills) {
			skill.renderer.material.mainTexture = Resources.Load("PlayerSkillItemBG") as Texture;
		}
		//换旧背景
		foreach (Transform skill in skills) {
			// A card whose default skill ID equals any sp_slotN_id preference, for N below
			// getTotalSpAttackSlot, gets the second background.
			for (int i=0; i<userProfile.getTotalSpAttackSlot(); i++) {
				if (GameElement.GetElement.GetSkillDefaultID(skill.name) == PlayerPrefs.GetString("sp_slot" + i + "_id")) {
					skill.renderer.material.mainTexture = Resources.Load("PlayerSkillItemBG2") as Texture;
				}
			}
		}
	}

	/// <summary>
	/// Maps SkillType "1" to "6" to their own textures and any other value to "SkillType".
	/// </summary>
	public static Texture GetSkillTexture(string id){
		Texture result;
		string type = UserFile.Instance.ReadString(id, "SkillType", UserFile.Instance.m_hasSkillDicContent);
		switch(type){
		case "1":
			result = Resources.Load("SkillType1") as Texture;
			break;
		case "2":
			result = Resources.Load("Images/Recover") as Texture;
			break;
		case "3":
			result = Resources.Load("Images/UI045") as Texture;
			break;
		case "4":
			result = Resources.Load("Images/Immobilized") as Texture;
			break;
		case "5":
			result = Resources.Load("Images/Attack") as Texture;
			break;
		case "6":
			result = Resources.Load("Images/UI138_2") as Texture;
			break;
		default:
			result = Resources.Load("SkillType") as Texture;
			break;
		}
		return result;
	}
	
	void Update () {
	
	}

	/// <summary>
	/// 初始化 PlayerLevel PlayerPrefs
	/// </summary>
	private void InitPlayerPrefsValue () {
		//預設技能組列de等級
		for (int i=0; i<skillsList.Count; i++) {
			// For example, children named 100 and 200 give "100,1|200,1".
			value += skillsList [i].transform.name;

			value += ",1";
			if (i != skillsList.Count - 1) {
				value += "|";
			}
		}
	}
}
