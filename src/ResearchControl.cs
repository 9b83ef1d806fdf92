/*
 * Runs a two-page skill research screen of six items, three per page, and the upgrade of one
 * skill. Awake records each item's home position and places items 4 to 6 one gap to the right of
 * items 1 to 3. OnEnable pushes every item a further gap right, and the next LateUpdate slides
 * them home with staggered delays. NextSkills and PreviousSkills shift the whole row by one gap
 * and use pageNum's text as the page state. GetSkillFrom must run before UpgradePlayerSkill, which
 * spends gold, advances the source skill to its next ID and saves every level under the key that
 * SkillEmphasisInit also reads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ResearchControl : MonoBehaviour {
	//Store PlayerSkill
	private const string LEVEL_KEY = "PlayerSkiLevel";
	//試煉的6個item
	public GameObject skill1;
	public GameObject skill2;
	public GameObject skill3;
	public GameObject skill4;
	public GameObject skill5;
	public GameObject skill6;
	//當前頁數
	public SpriteText pageNum;
	//升級視窗
	public Transform upgradeWindow;
	//取得技能物件
	public Transform skills;
	//用於升級視窗的遮罩
	public GameObject dialogBG;
	//未開啟技能
	public List<GameObject> NotYetOpens;
	//來自哪一個技能升級
	private SkillUpgrade from;
	//更新等級
	private string upgradeLv;
	//金幣
	public SpriteText gold;
	//消費
	public SpriteText expenditure;
	//取得技能
	private List<Transform> skillsList;
	//取得等級text
	private List<SpriteText> levelsList;
	public MusicPlayer music;
	//啟動移動
	private bool startMove;

	//static instance
	public static ResearchControl self;
	//Store PlayerSkill
	private string value = string.Empty;
	//動畫延遲時間
	private float delay = 0.005f;
	//動畫時間
	private float time = 0.8f;
	//動畫曲線
	private iTween.EaseType type = iTween.EaseType.easeOutBack;
	//技能距離
	private float gap = 20f;
	//縮放比例
	private Vector2 vector = new Vector2(0.008f, 0.008f);
	//item1位置
	private Vector3 items1Pos;
	//item2位置
	private Vector3 items2Pos;
	//item3位置
	private Vector3 items3Pos;
	//item4位置
	private Vector3 items4Pos;
	//item5位置
	private Vector3 items5Pos;
	//item6位置
	private Vector3 items6Pos;
	//未開啟遮罩比例
	private Vector3 notYetOpensScale;
	
	// Use this for initialization
	void Awake () {
		// Each Awake overwrites this, so it points at the most recently awakened instance.
		self = this;
		skillsList = new List<Transform>();
		levelsList = new List<SpriteText>();
		// levelsList follows the child order of skills; UpgradePlayerSkill pairs it by index with
		// a fresh list of the same children, so that order must not change.
		foreach(Transform skill in skills) {
			//設定取得物件文字
			levelsList.Add(skill.transform.FindChild("Substance").FindChild("SkillLv").FindChild("Current").GetComponent<SpriteText>());
		}

		//設定物件位置
		items1Pos = skill1.transform.localPosition;
		// Only items 1 to 3 keep their scene positions. Items 4 to 6 are each moved one gap right
		// of their partner; for example, skill1 at (0,5,0) with gap 20 puts skill4 at (20,5,0).
		items2Pos = skill2.transform.localPosition;
		items3Pos = skill3.transform.localPosition;
		skill4.transform.localPosition = items1Pos + new Vector3(gap, 0f, 0f);
		skill5.transform.localPosition = items2Pos + new Vector3(gap, 0f, 0f);
		skill6.transform.localPosition = items3Pos + new Vector3(gap, 0f, 0f);
        // These positions are read back after the move, so each equals its partner's position plus
        // the gap.
        items4Pos = skill4.transform.localPosition;
        items5Pos = skill5.transform.localPosition;
        items6Pos = skill6.transform.localPosition;

		// The first mask's scale is used for every mask pop-in; NotYetOpens needs at least six
		// entries, since indices 0 to 5 are used.
		notYetOpensScale = NotYetOpens[0].transform.localScale;
	}
	
	/// <summary>
	/// Every enable restarts the screen on page 1, with each item one gap right of its home and
	/// ready to slide in.
	/// </summary>
	void OnEnable () {
		pageNum.Text = "1";
		//設定動畫起始位置
		skill1.transform.localPosition = items1Pos+ new Vector3(gap, 0f, 0f);
		skill2.transform.localPosition = items2Pos+ new Vector3(gap, 0f, 0f);
		skill3.transform.localPosition = items3Pos+ new Vector3(gap, 0f, 0f);
		skill4.transform.localPosition = items4Pos+ new Vector3(gap, 0f, 0f);
		skill5.transform.localPosition = items5Pos+ new Vector3(gap, 0f, 0f);
		skill6.transform.localPosition = items6Pos+ new Vector3(gap, 0f, 0f);
		//啟動移動
		startMove = true;
	}


	/// <summary>
	/// The slide-in waits for the first LateUpdate after OnEnable and runs once, because the flag
	/// is cleared before the call.
	/// </summary>
	void LateUpdate () {
		if (startMove) {
			startMove = false;
			DoTranslateFrom();
		}
	}

	/// <summary>
	/// Items return home with delays of 0.005, 0.105 and so on up to 0.505 seconds, so they arrive
	/// one after another; the page-1 masks, indices 0 to 2, pop in at 0.1, 0.2 and 0.3 seconds.
	/// </summary>
	void DoTranslateFrom () {
		List<GameObject> objList = new List<GameObject>();
		objList.Add(skill1);
		objList.Add(skill2);
		objList.Add(skill3);
		objList.Add(skill4);
		objList.Add(skill5);
		objList.Add(skill6);
		AnimationController.RemoveItween(objList);
		AnimationController.instance.DoTranslateTo(skill1, items1Pos, time, delay, null, type, true);
		AnimationController.instance.DoTranslateTo(skill2, items2Pos, time, delay+0.1f, null, type, true);
		AnimationController.instance.DoTranslateTo(skill3, items3Pos, time, delay+0.2f, null, type, true);
		AnimationController.instance.DoTranslateTo(skill4, items4Pos, time, delay+0.3f, null, type, true);
		AnimationController.instance.DoTranslateTo(skill5, items5Pos, time, delay+0.4f, null, type, true);
		AnimationController.instance.DoTranslateTo(skill6, items6Pos, time, delay+0.5f, null, type, true);
		ScaleTransparentController.DoScaleTransparent(NotYetOpens[0], 0.1f, vector, notYetOpensScale);
		ScaleTransparentController.DoScaleTransparent(NotYetOpens[1], 0.2f, vector, notYetOpensScale);
		ScaleTransparentController.DoScaleTransparent(NotYetOpens[2], 0.3f, vector, notYetOpensScale);
	}

	/// <summary>
	/// The click sound plays on every call, but the row moves only when the page text is "1".
	/// </summary>
	public void NextSkills () {
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);

		if (pageNum.Text == "1") {
			List<GameObject> objList = new List<GameObject>();
			objList.Add(skill1);
			objList.Add(skill2);
			objList.Add(skill3);
			objList.Add(skill4);
			objList.Add(skill5);
			objList.Add(skill6);
			AnimationController.RemoveItween(objList);
			// Shifting every item left by one gap brings items 4 to 6 onto the page-1 slots:
			// items4Pos is items1Pos plus the gap, so items4Pos minus the gap is items1Pos. Items
			// 1 to 3 end up a gap left of their homes.
			AnimationController.instance.DoTranslateTo(skill1, items1Pos- new Vector3(gap, 0f, 0f), time, delay, null, type, true);
			AnimationController.instance.DoTranslateTo(skill2, items2Pos- new Vector3(gap, 0f, 0f), time, delay+0.1f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill3, items3Pos- new Vector3(gap, 0f, 0f), time, delay+0.2f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill4, items4Pos- new Vector3(gap, 0f, 0f), time, delay+0.3f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill5, items5Pos- new Vector3(gap, 0f, 0f), time, delay+0.4f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill6, items6Pos- new Vector3(gap, 0f, 0f), time, delay+0.5f, null, type, true);
			// Page-2 masks use indices 3 to 5.
			ScaleTransparentController.DoScaleTransparent(NotYetOpens[3], 0.3f, vector, notYetOpensScale);
			ScaleTransparentController.DoScaleTransparent(NotYetOpens[4], 0.4f, vector, notYetOpensScale);
			ScaleTransparentController.DoScaleTransparent(NotYetOpens[5], 0.5f, vector, notYetOpensScale);

            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);

			pageNum.Text = "2";
		}
	}

	/// <summary>
	/// Mirror of NextSkills for moving from page 2 to page 1. Items return home in reverse order,
	/// skill6 first at 0.005 seconds and skill1 last at 0.505.
	/// </summary>
	public void PreviousSkills () {
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);

		if (pageNum.Text == "2") {
			List<GameObject> objList = new List<GameObject>();
			objList.Add(skill1);
			objList.Add(skill2);
			objList.Add(skill3);
			objList.Add(skill4);
			objList.Add(skill5);
			objList.Add(skill6);
			AnimationController.RemoveItween(objList);
			AnimationController.instance.DoTranslateTo(skill1, items1Pos, time, delay+0.5f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill2, items2Pos, time, delay+0.4f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill3, items3Pos, time, delay+0.3f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill4, items4Pos, time, delay+0.2f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill5, items5Pos, time, delay+0.1f, null, type, true);
			AnimationController.instance.DoTranslateTo(skill6, items6Pos, time, delay, null, type, true);
			ScaleTransparentController.DoScaleTransparent(NotYetOpens[0], 0.3f, vector, notYetOpensScale);
			ScaleTransparentController.DoScaleTransparent(NotYetOpens[1], 0.4f, vector, notYetOpensScale);
			ScaleTransparentController.DoScaleTransparent(NotYetOpens[2], 0.5f, vector, notYetOpensScale);

            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);

			pageNum.Text = "1";
		}
	}

	/// <summary>
	/// Shrinks the window to 0.2 in x and y over SkillUpgrade.time and fades dialogBG to
	/// transparent over the same time.
	/// </summary>
	public void CloseUpgradeWindow () {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);

		// globalMask2 stays active for the whole shrink and is switched off in the completion
		// callback.
		CutControl.instance.globalMask2.SetActive(true);
		// The scale is captured before shrinking so the callback can restore it after hiding;
		// otherwise the window would reopen at 0.2.
		Vector3 tempVec = upgradeWindow.localScale;
		AnimationController.instance.DoScaleTo(upgradeWindow.gameObject, new Vector3(0.2f, 0.2f, upgradeWindow.transform.localScale.z), SkillUpgrade.time, 0f, delegate {
			upgradeWindow.gameObject.SetActive(false);
			upgradeWindow.localScale = tempVec;
			CutControl.instance.globalMask2.SetActive(false);
		}, iTween.EaseType.easeInBackBig, true);

		AnimationController.instance.ChangeAlpha(dialogBG, 0f, SkillUpgrade.time, 0f, null, iTween.EaseType.linear, true);
	}

	/// <summary>
	/// Must be called before UpgradePlayerSkill. It stores the level to apply and the SkillUpgrade
	/// whose parent's name holds the current skill ID.
	/// </summary>
	public void GetSkillFrom (string upgradeLv, SkillUpgrade from) {
		this.upgradeLv = upgradeLv;
		this.from = from;
	}
	//升級技能
	void UpgradePlayerSkill () {
		// Both labels must parse as whole numbers. For example, gold 500 and cost 120 leave 380,
		// and a result of exactly 0 still counts as affordable.
		int goldLeft = int.Parse(gold.text) - int.Parse(expenditure.text);
		//金幣足夠
		if (goldLeft >= 0) {
			//調用下一份
			string nextID = UserFile.Instance.ReadString(from.transform.parent.name, "NextID", UserFile.Instance.m_hasSkillDicContent);
			// NextID was read under the parent's current name before the rename below, so the
			// shown attack comes from the next ID.
			from.itemCurrentLv.Text = upgradeLv;
			//顯示攻擊力
			from.itemCurrentATK.Text = SkillUpgrade.GetValue(nextID);
			//放置下一份id
			from.transform.parent.name = nextID;
			//取得物件
			skillsList.Clear();
			// The list is rebuilt on each upgrade, so the saved names include the rename just
			// made.
			foreach(Transform skill in skills) {
				skillsList.Add(skill);
			}
			//放置剩餘金幣
			PlayerPrefs.SetInt("coin", goldLeft);
			gold.Text = goldLeft.ToString();
			// For example, children 101 and 202 at levels 3 and 1 give "101,3|202,1", with no '|'
			// after the last entry.
			value = string.Empty;
			for (int i=0; i<skillsList.Count; i++) {
				value += skillsList[i].name;
				value = value + "," + levelsList[i].text;
				if (i != skillsList.Count -1) {
					value += "|";
				}
			}
			//存取等級
			PlayerPrefs.SetString(LEVEL_KEY, value);
			//升級成功
			LoadResourceController.ShowUpGradeSuccessMessage(btn =>{
				//關閉購買提示
				CloseUpgradeWindow();
				//關閉升級成功提示
				UpgradeSuccess.HideUpgrade();
			}, null, false);
			//播放語音
			string id = "1000000";
			// Picks one voice ID from the ';'-separated UpgradeAudioId of role row 1000000.
			// Integer Random.Range excludes its upper bound, so "5;7;9" yields index 0, 1 or 2.
			string[] speechs = UserFile.Instance.ReadString(id , "UpgradeAudioId", UserFile.Instance.m_hasRoleDicContent).Split(';');
			int pick = UnityEngine.Random.Range(0, speechs.Length);
			int speakID = int.Parse(speechs[pick]);
			music.Play(speakID, false, 1f);
			//最大等級
			if (int.Parse(from.itemCurrentLv.Text) >= int.Parse(UserFile.Instance.ReadString(from.transform.parent.name, "MaxLv", UserFile.Instance.m_hasSkillDicContent))) {
				// MaxLv is looked up under the new ID, and the upgrade button is hidden once the
				// level reaches it.
				from.transform.parent.FindChild("Substance").FindChild("UpgradeButton").gameObject.SetActive(false);
			}
		} else {
			// When gold would go negative, nothing is saved; the window is hidden without
			// animation and the short-of-coins message is shown.
			upgradeWindow.gameObject.SetActive(false);
            LoadResourceController.ShowShortOfCoins(null);
		}
	}

    /// <summary>
    /// Hides the upgrade window at once, without the shrink, fade or mask that CloseUpgradeWindow
    /// uses.
    /// </summary>
    void CloseDialog()
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);

        upgradeWindow.gameObject.SetActive(false);
    }
}
