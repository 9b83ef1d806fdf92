/*
 * Toggles six skill items three at a time and drives an upgrade window. Awake caches the window's
 * text fields and sizes the per-skill arrays to the IDs from
 * PreparationSceneController.ReturnSkill. UpdateSkill fills the window and records the source
 * skill, after which ReturnUpdate applies the upgrade and saves levels, attacks and coins.
 */
using UnityEngine;

public class SkillEmphasisControl : MonoBehaviour {
	//Store PlayerSkill
	private const string LEVEL_KEY = "PlayerSkill";

	//主要父親
	public Transform father;
	//金幣
	public SpriteText gold_count_text;
	//Store PlayerSkill
	private string value;
	
	//取得技能id
	private int[] skillID;
	//取得等級id
	private string[] skillLv;
	//取得攻擊力
	private string[] skillATK;
	
	//技能物件
	public GameObject item1 ;
	public GameObject item2 ;
	public GameObject item3 ;
	public GameObject item4 ;
	public GameObject item5 ;
	public GameObject item6 ;
	
	//升級資訊
	public GameObject upgradeWindow;
	//等級
	private TextMesh lv;
	//升至等級
	private TextMesh lvUp;
	//攻擊力
	private TextMesh atk;
	//升至攻擊力
	private TextMesh atkUp;
	//須金幣支出
	private TextMesh expenditure;

	//從那一個技能升級
	private UpgradeSkill from;

	//是否切換
	private bool cut = true;
	
	//----------------------------------------
	
	
	void Awake () {
		value = string.Empty;
		cut = true;	
	
		skillID = PreparationSceneController.ReturnSkill();
		skillLv = new string[skillID.Length];
		skillATK = new string[skillID.Length];
		expenditure = upgradeWindow.transform.FindChild("ExpenditureBG").FindChild("lab").GetComponent<TextMesh>();
		lv = upgradeWindow.transform.FindChild("SkillLv").FindChild("Current").GetComponent<TextMesh>();
		lvUp = upgradeWindow.transform.FindChild("SkillLv").FindChild("After").GetComponent<TextMesh>();
		atk = upgradeWindow.transform.FindChild("SkillATK").FindChild("Current").GetComponent<TextMesh>();
		atkUp = upgradeWindow.transform.FindChild("SkillATK").FindChild("After").GetComponent<TextMesh>();
	}
	
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// cut starts true, so the first call shows items 4 to 6 and hides 1 to 3; each call flips it.
	/// </summary>
	void CutItems() {
		if (cut) {
			item1.SetActive(false);
			item2.SetActive(false);
			item3.SetActive(false);
			
			item4.SetActive(true);
			item5.SetActive(true);
			item6.SetActive(true);
			
			cut = false;
		} else {
			item1.SetActive(true);
			item2.SetActive(true);
			item3.SetActive(true);
			
			item4.SetActive(false);
			item5.SetActive(false);
			item6.SetActive(false);
			
			cut = true;
		}
	}

	void CloseUpgradeWindow () {
		upgradeWindow.SetActive(false);
	}

	/// <summary>
	/// Must run before ReturnUpdate, which reads lvUp, atkUp, expenditure and from.
	/// </summary>
	public void UpdateSkill (string lv, string lvUp, string atk, string atkUp, string expenditure, UpgradeSkill from) {
		this.lv.text = lv;
		this.lvUp.text = lvUp;
		this.atk.text = atk;
		this.atkUp.text = atkUp;
		this.expenditure.text = expenditure;
		this.from = from;
	}
	//返回介面後升級
	void ReturnUpdate () {
		// Applies only while the source's level parses below 18; otherwise nothing changes and the
		// window stays open.
		if (int.Parse(from.current.text) < 18) {
			value = string.Empty;
            from.current.text = lvUp.text;
            from.atk.text = atkUp.text;
			//調用技能ID的等級
			for (int i=0; i<skillID.Length; i++) {
				int itemNumber = i+1;
                // Children must be named ItemBG1 to ItemBGn, where n is the number of skill IDs,
                // and they match skillID by index.
                skillLv[i] = father.FindChild("ItemBG"+itemNumber.ToString()).FindChild("Substance").FindChild("SkillLv").FindChild("Current").GetComponent<TextMesh>().text;
                skillATK[i] = father.FindChild("ItemBG"+itemNumber.ToString()).FindChild("Substance").FindChild("SkillATK").FindChild("ATK").GetComponent<TextMesh>().text;
			}
			//技能ID儲存
			for (int i=0; i<skillID.Length; i++) {
				// For example, IDs 11 and 12 at levels 2 and 1 with attacks 40 and 30 give
				// "11,2,40|12,1,30".
				value += skillID[i];
				value = value + "," + skillLv[i];
				value = value + "," + skillATK[i];
				if (i != skillID.Length -1) {
					value += "|";
				}
			}

			//調用剩餘金幣
			int currentgold = int.Parse(gold_count_text.text);
			int expenditureGold = int.Parse(expenditure.text);

			//存取剩餘金幣
			PlayerPrefs.SetInt("coin", currentgold-expenditureGold);
			//存取等級
			PlayerPrefs.SetString(LEVEL_KEY, value);
			//關閉升級視窗
			upgradeWindow.SetActive(false);
		}
	}
}
