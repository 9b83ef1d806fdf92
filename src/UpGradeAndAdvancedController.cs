/*
 * Runs the upgrade and advance popups for the Mask and Staff. UpGradeAndAdvancedBtnController
 * handles a card's buttons. It copies its equipment into the static equipmentType of
 * UpGradeController and AdvancedController, fades in a background, and scales in the panel chosen
 * by the card's "1"/"0" label. Clicking the background scales the panel out. UpGradeController
 * rebuilds itself on each enable from that static equipmentType, working out the material and gold
 * costs of the next level. On confirm it checks stock and coins, deducts both, saves the new
 * level, and refreshes the cards. When the new level reaches the current maximum, it switches the
 * card to advance.
 */
using UnityEngine;
using System.Collections.Generic;
using EnumController;
using UserUp;

public class UpGradeAndAdvancedBtnController : MonoBehaviour {
	public GameObject upGradePanel;
	public GameObject advancedPanel;
	public SpriteText UpGradeOrAdvanced;
	public EnumController.EquipmentType equipment;
	public UIButton btnUpGrade;
	public UIButton upAdvancedBtn;
	public UIButton upGradeBtn;
	public UIButton Background;
	/// <summary>
	/// instance is set in Start and self in Awake, each to the most recently initialised component.
	/// UpGradeController uses instance to close the popup after a successful upgrade.
	/// </summary>
	public static UpGradeAndAdvancedBtnController instance;
	public static UpGradeAndAdvancedBtnController self;
	Vector3 originalScale;
	
	void Awake() {
		self = this;
	}
	
	void Start() {
		instance = this;
		// All three buttons share one handler. The label text at click time, not the button
		// pressed, decides which panel opens.
		upAdvancedBtn.SetValueChangedDelegate(OnBtnClick);
		upGradeBtn.SetValueChangedDelegate(OnBtnClick);
		btnUpGrade.SetValueChangedDelegate(OnBtnClick);
		Background.SetValueChangedDelegate(OnBackgroundBtnClick);
		// A label other than "1" or "0" leaves both buttons as they are.
		if(UpGradeOrAdvanced.Text == "1"){
			upAdvancedBtn.gameObject.SetActive(false);
			upGradeBtn.gameObject.SetActive(true);
		} else if (UpGradeOrAdvanced.Text == "0"){
			upAdvancedBtn.gameObject.SetActive(true);
			upGradeBtn.gameObject.SetActive(false);
		}
		
		// The upgrade panel's scale at start is stored. Both panels are reset to it before opening
		// and after closing.
		originalScale = upGradePanel.transform.localScale;
	}
	
	public void OnBtnClick(IUIObject obj) {
		// The statics are set before a panel is activated because UpGradeController.OnEnable runs
		// Initial, which reads equipmentType.
		UpGradeController.equipmentType = equipment;
		AdvancedController.equipmentType = equipment;
		// Alpha is set to 0 before activation so the fade to 1 starts from fully transparent.
		Background.renderer.material.color = 
			new Color(Background.renderer.material.color.r, Background.renderer.material.color.g, 
				Background.renderer.material.color.b, 0.0F);
		Background.gameObject.SetActive(true);
		AnimationController.instance.ChangeAlpha(Background.gameObject, 1.0F, 0.6f, 0.0F,
			null, iTween.EaseType.linear, true);
		
		if(UpGradeOrAdvanced.Text == "1"){
			// The background is disabled during the 0.6 s scale-in so a close cannot begin
			// mid-animation. The completion callback makes it clickable again.
			Background.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
			upGradePanel.SetActive(true);
			advancedPanel.gameObject.SetActive(false);
			// The scale is reset before each animation, so repeated opens start from the same
			// size.
			upGradePanel.transform.localScale = originalScale;
			AnimationController.instance.DoScale(upGradePanel, 
				new Vector3 (0.2f, 0.2f, upGradePanel.transform.localScale.z), 0.6f, 0f, 
				() => {Background.SetControlState(UIButton.CONTROL_STATE.NORMAL);}, 
				iTween.EaseType.easeOutBackBig, 
				true);
		} else if(UpGradeOrAdvanced.Text == "0"){
			Background.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
			advancedPanel.gameObject.SetActive(true);
			upGradePanel.SetActive(false);
			advancedPanel.transform.localScale = originalScale;
			AnimationController.instance.DoScale(advancedPanel, 
				new Vector3(0.2f, 0.2f, advancedPanel.transform.localScale.z), 0.6f, 0f,
				() => {Background.SetControlState(UIButton.CONTROL_STATE.NORMAL);},
				iTween.EaseType.easeOutBackBig,
				true);
		}
	}
	
	public void OnBackgroundBtnClick(IUIObject obj){
		// The upgrade panel is checked first. If neither panel is active, nothing happens and the
		// background stays visible.
		GameObject panel = null;
		if(upGradePanel.activeInHierarchy){
			panel = upGradePanel;
		} else if(advancedPanel.activeInHierarchy){
			panel = advancedPanel;
		} 
		
		if(panel != null){
			Background.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			AnimationController.instance.DoScaleTo(panel, 
				new Vector3(0.2f, 0.2f, panel.transform.localScale.z), 0.6f, 0f,
				() => {
					panel.gameObject.SetActive(false);
					panel.transform.localScale = originalScale;
					Background.SetControlState(UIButton.CONTROL_STATE.NORMAL);},
				iTween.EaseType.easeInBackBig,
				true);
			AnimationController.instance.ChangeAlpha(Background.gameObject, 0f, 0.6f, 0.0F,
				() => {Background.gameObject.SetActive(false);},
				iTween.EaseType.linear,
				true);
		}
	}
	
	/// <summary>
	/// Puts the background back to NORMAL each time this object is enabled, even if it was left
	/// DISABLED by an animation callback that never ran.
	/// </summary>
	void OnEnable(){
		Background.SetControlState(UIButton.CONTROL_STATE.NORMAL);
	}
}

public class UpGradeController : MonoBehaviour {
	public MusicPlayer music;
	
	int maxLevel;
	int level;
	int attackBase;
	int attackCorrect;
	int bloodBase;
	int bloodCorrect;
	int upgradeUseMoneyBase;
	int upgradeUseMoneyCorrect;
	/// <summary>
	/// For each colour band, the base and correct lists are parallel by material slot. The base
	/// list's length decides how many slots are shown.
	/// </summary>
	List<string> whiteUpUseMatBaseList;
	List<string> whiteUpUseMatCorrectList;
	/// <summary>
	/// materialIDList and needMaterialNum are parallel lists. SetMaterialAtti rebuilds them and
	/// OnGradeBtnClick reads them.
	/// </summary>
	List<int> materialIDList = new List<int>();
	public List<int> needMaterialNum = new List<int>();
	List<string> greenUpUseMatBase;
	List<string> greenUpUseMatCorrect;
	List<string> blueUpUseMatBase;
	List<string> blueUpUseMatCorrect;
	Dictionary<string, int> materialDic;
	
	Texture equipTexture;
	public SpriteText currentLevel;
	public SpriteText afterUpGradeLevel;
	public SpriteText currentAttackVal;
	public SpriteText afterUpGradeAttackVal;
	public SpriteText currentBloodVal;
	public SpriteText afterUpGradeBloodVal;
	public List<UIButton> materialIcon;
	public List<SpriteText> totalMaterialNum;
	public SpriteText needGoldNum;
	MaterialControl materialControl;
	
	public UIButton upGradeBtn;
	/// <summary>
	/// Static and shared across instances. UpGradeAndAdvancedBtnController sets it before this
	/// panel is enabled.
	/// </summary>
	public static EnumController.EquipmentType equipmentType;
	public UIButton BloodPanel;
	public UIButton DamagePanel;
	public UIButton staffStartUpGrade;
	public SpriteText staffUpGradeOrAdvanced;
	public UIButton maskStartUpGrade;
	public SpriteText maskUpGradeOrAdvanced;
	public UIButton equipIcon;
	public SpriteText totalCoin;
	public UIButton maskUpGradeBtn;
	public UIButton maskUpAdvancedBtn;
	public UIButton staffUpGradeBtn;
	public UIButton staffUpAdvancedBtn;
	public GameObject upGradeWeaponsPopupPanel;
	public GameObject controller;
	public GameObject background;
	
	public UIButton mat1;
	public UIButton mat2;
	public UIButton mat3;
	/// <summary>
	/// The material ids shown in the three slots, kept for MatBeClick.
	/// </summary>
	int theMatId1;
	int theMatId2;
	int theMatId3;
	
	
	void Start () {
		upGradeBtn.SetValueChangedDelegate(OnGradeBtnClick);
		mat1.SetValueChangedDelegate(MatBeClick);
		mat2.SetValueChangedDelegate(MatBeClick);
		mat3.SetValueChangedDelegate(MatBeClick);
	}
	
	/// <summary>
	/// Recomputes everything on every enable, so the panel always reflects the equipment and level
	/// current at open time.
	/// </summary>
	void OnEnable() {
		Initial();
	}
	
	public void OnSuccessTipsBGClick(IUIObject obj){
		upGradeWeaponsPopupPanel.SetActive(false);
	}
	
	public void MatBeClick(IUIObject obj){
		// The slot is chosen by object name. Any name other than the first two falls through to
		// the third id.
		if(obj.name == "materialIcon1"){
			MeiZiUpControl.self.DoShow(obj, true, theMatId1);
		} else if(obj.name == "materialIcon2"){
			MeiZiUpControl.self.DoShow(obj, true, theMatId2);
		} else {
			MeiZiUpControl.self.DoShow(obj, true, theMatId3);
		}
	}
	
	public void Initial(){
		// Re-enables the upgrade button that a successful upgrade disables.
		upGradeBtn.controlIsEnabled = true;
		string id = ((int)equipmentType).ToString();
		materialControl = MaterialControl.instance;
		attackBase = UserUp.UserUpGrade.GetValue(id, "AttackBase");
		attackCorrect = UserUp.UserUpGrade.GetValue(id, "AttackCorrect");
		bloodBase = UserUp.UserUpGrade.GetValue(id, "BloodBase");
		bloodCorrect = UserUp.UserUpGrade.GetValue(id, "BloodCorrect");
		upgradeUseMoneyBase = UserUp.UserUpGrade.GetValue(id, "UpgradeUseMoneyBase");
		upgradeUseMoneyCorrect = UserUp.UserUpGrade.GetValue(id, "UpgradeUseMoneyCorrect");
		
		whiteUpUseMatBaseList = UserUpGrade.ConvertToIList(id, "WhiteUpUseMatBase");
		whiteUpUseMatCorrectList = UserUpGrade.ConvertToIList(id, "WhiteUpUseMatCorrect");
		greenUpUseMatBase = UserUpGrade.ConvertToIList(id, "GreenUpUseMatBase");
		greenUpUseMatCorrect = UserUpGrade.ConvertToIList(id, "GreenUpUseMatCorrect");
		blueUpUseMatBase = UserUpGrade.ConvertToIList(id, "BlueUpUseMatBase");
		blueUpUseMatCorrect = UserUpGrade.ConvertToIList(id, "BlueUpUseMatCorrect");
		
		if(equipmentType == EnumController.EquipmentType.Mask) {
			BloodPanel.gameObject.SetActive(true);
			DamagePanel.gameObject.SetActive(false);
			level = Equipment.Mask.GetLevel();
			maxLevel = Equipment.Mask.GetMaxLevel();
		} else if(equipmentType == EnumController.EquipmentType.Staff){
			BloodPanel.gameObject.SetActive(false);
			DamagePanel.gameObject.SetActive(true);
			level = Equipment.Staff.GetLevel();	
			maxLevel = Equipment.Staff.GetMaxLevel();
		} else {
			throw new System.Exception("不存在该类型的装备！");
		}
		currentLevel.Text = level.ToString();
		// The preview column is the same formulas evaluated at level + 1.
		afterUpGradeLevel.Text = (level + 1).ToString();
		currentAttackVal.Text = UserUpGrade.GetEquipmentAttackAttri(level, attackBase, attackCorrect).ToString();
		afterUpGradeAttackVal.Text = UserUpGrade.GetEquipmentAttackAttri(level + 1, attackBase, attackCorrect).ToString();
		currentBloodVal.Text = UserUpGrade.GetEquipmentBloodAttri(level, bloodBase, bloodCorrect).ToString();
		afterUpGradeBloodVal.Text = UserUpGrade.GetEquipmentBloodAttri(level + 1, bloodBase, bloodCorrect).ToString();
		
		// The material family depends on the level band: 1–19, 20–39, and 40–60, with the white,
		// green and blue amounts. Level 0 leaves the id at 0.
		int materialID = 0;
		if(level > 0 && level < 20) {
			materialID = 30001001;	
		} else if(level >= 20 && level < 40){
			materialID = 30002001;
		} else if(level >= 40 && level <= 60) {
			materialID = 30003001;
		}
		if(totalMaterialNum != null){
			foreach(SpriteText num in totalMaterialNum){
				num.Color = Color.white;
			}
		}
		
		// The list follows the same band as materialID. For example, level 25 uses the green base
		// list with materialID 30002001.
		SetMaterialAtti(materialID, level < 20 ? whiteUpUseMatBaseList : level < 40 ? greenUpUseMatBase : blueUpUseMatBase, materialIcon, totalMaterialNum, materialControl);
		needGoldNum.Text = UserUpGrade.GetTotalGoldForUpGrade(level, upgradeUseMoneyBase, upgradeUseMoneyCorrect).ToString();
		// materialDic refers to MaterialControl's own table, so deductions in OnGradeBtnClick
		// change that table directly before SaveData is called.
		materialDic = materialControl.m_hasMaterialTable;
		equipTexture = Resources.Load("RoleUpGrade/" + 
			UserUpGrade.GetQuipmentIconName(equipmentType)) as Texture;
		equipIcon.renderer.material.mainTexture = equipTexture;
	}
	
	
	/// <summary>
	/// Each slot's id is materialID plus its index. For 30002001 that gives 30002001, 30002002,
	/// 30002003. Its required count comes from the base entry and the correct entry at the same
	/// index. Every slot after the second writes theMatId3.
	/// </summary>
	public void SetMaterialAtti(int materialID, List<string> list, List<UIButton> btnList, List<SpriteText> textList, MaterialControl materialControl){
		int location = 0;
		string matIconName = string.Empty;
		int curMatNum = 0;
		int materialId = 0;
		// Cleared so that repeated Initial calls do not append to the previous costs.
		needMaterialNum.Clear();
		materialIDList.Clear();
		if(list != null){
				foreach(string materialCorrect in list){
				materialIcon[location].gameObject.SetActive(true);
				materialId = materialID + location;
				int totalmatNum = UserUpGrade.GetTotalMaterialsForUpGrade(level, int.Parse(materialCorrect), 
					int.Parse((level < 20 ? whiteUpUseMatCorrectList : level < 40 ? greenUpUseMatCorrect : blueUpUseMatCorrect)[location]));
				needMaterialNum.Add(totalmatNum);
				materialIDList.Add(materialId);
				if(location == 0){
					theMatId1 = materialId;
				} else if(location == 1){
					theMatId2 = materialId;
				} else {
					theMatId3 = materialId;
				}
				// A zero requirement hides the slot, but its id and 0 are still added to the lists
				// above.
				if(totalmatNum > 0){
					matIconName = UserFile.Instance.ReadString(materialId.ToString(), "IconName", 
						UserFile.Instance.m_hasGoodsDicContent);
					btnList[location].renderer.material.mainTexture = 
						Resources.Load("MatTexture/" + matIconName) as Texture;
					MaterialRank matRank = (MaterialRank)int.Parse(UserFile.Instance.ReadString(materialId.ToString(), 
						"Rank", UserFile.Instance.m_hasGoodsDicContent));
					if(matRank == MaterialRank.White){
						btnList[location].transform.Find("Icon Background").renderer.material.mainTexture = 
							Resources.Load("MatTexture/matWhite") as Texture;
					}else if(matRank == MaterialRank.Green){
						btnList[location].transform.Find("Icon Background").renderer.material.mainTexture = 
							Resources.Load("MatTexture/matGreen") as Texture;
					}else if(matRank == MaterialRank.Blue) {
						btnList[location].transform.Find("Icon Background").renderer.material.mainTexture = 
							Resources.Load("MatTexture/matBlue") as Texture;	
					}
					// A material the player has never owned has no entry and counts as 0.
					materialControl.m_hasMaterialTable.TryGetValue(materialId.ToString(), out curMatNum);
					// Red marks a shortfall. Initial resets every count to white before this runs.
					if(curMatNum < totalmatNum){
						textList[location].Color = Color.red;
						textList[location].Text = totalmatNum.ToString();
					} else {
						textList[location].Text = totalmatNum.ToString();
					}
				} else {
					materialIcon[location].gameObject.SetActive(false);
				}
				location++;
			}
		}
	}
	
	public void OnGradeBtnClick(IUIObject obj){
		if(level > 60){
			throw new System.Exception("装备等级超过60级！");
		}
		// At the max level no upgrade takes place; the card is switched to advance instead.
		if(level == UserUpGrade.GetCurrentEquipmentMaxLevel(equipmentType)){
			background.SetActive(false);
			upGradeWeaponsPopupPanel.SetActive(false);
			SetToAdvanced();
			return;
		}
		// Every material is checked before anything is deducted, so a shortfall leaves coins,
		// stock and level unchanged. A missing dictionary key counts as a shortfall.
		for(int i = 0; i < materialIDList.Count; i++){
			if(!materialDic.ContainsKey(materialIDList[i].ToString())){
				background.SetActive(false);
				upGradeWeaponsPopupPanel.SetActive(false);
				LoadResourceController.ShowShortOfMaterials();
				return;
			} 
			int curNum = materialDic[materialIDList[i].ToString()];
			if(curNum < needMaterialNum[i]){
				background.SetActive(false);
				upGradeWeaponsPopupPanel.SetActive(false);
				LoadResourceController.ShowShortOfMaterials();
				return;
			}
		}
		// The gold cost is read back from the text Initial wrote, so the text must hold a plain
		// integer.
		int coinsLeft = CommonMethods.UserGold.GetCoin() - int.Parse(needGoldNum.Text);
		if(coinsLeft < 0) {
			background.SetActive(false);
			upGradeWeaponsPopupPanel.SetActive(false);
			LoadResourceController.ShowShortOfCoins(null);
			return;
		}
		// Coins are saved first, then materials are deducted and saved through MaterialControl,
		// then the new level is stored.
		CommonMethods.UserGold.SaveCoin(coinsLeft);
		for(int i = 0; i < materialIDList.Count; i++){
			materialDic[materialIDList[i].ToString()] = materialDic[materialIDList[i].ToString()] - needMaterialNum[i];
		}
		
		
		materialControl.SaveData();
		
		if(equipmentType == EnumController.EquipmentType.Mask) {
			Equipment.Mask.SaveLevel(level + 1);
		} else if(equipmentType == EnumController.EquipmentType.Staff){
			Equipment.Staff.SaveLevel(level + 1);
		}
		
		
		string id = "1000000";
		string upgradeAudioId = UserFile.Instance.ReadString(id, "UpgradeAudioId", UserFile.Instance.m_hasRoleDicContent);
		// The entry holds semicolon-separated audio ids. Random.Range with ints excludes the upper
		// bound, so any one id can be picked.
		string[] audioIds = upgradeAudioId.Split(';');
		int index = Random.Range(0, audioIds.Length);
		int audioId =int.Parse(audioIds[index]);
		music.Play(audioId, false, 1f);
		LoadResourceController.ShowUpGradeSuccessMessage((item) => 
			{
				UpGradeAndAdvancedBtnController.instance.OnBackgroundBtnClick(null);
				UpgradeSuccess.HideUpgrade();
			}
		, null, false);
		coinsLeft = CommonMethods.UserGold.GetCoin();
		this.totalCoin.Text = coinsLeft.ToString();
		// The button stays disabled until the next OnEnable runs Initial, which blocks a second
		// upgrade from stale costs.
		upGradeBtn.controlIsEnabled = false;
		
		// Refreshes the summary totals and the matching card so they show the new level.
		controller.GetComponent<InitialCommonController>().Initial();
		
		InitialEquipmentController ctrl = null;
		if(equipmentType == EnumController.EquipmentType.Staff) {
			ctrl = staffStartUpGrade.GetComponent<InitialEquipmentController>();
		} else if(equipmentType == EnumController.EquipmentType.Mask) {
			ctrl = maskStartUpGrade.GetComponent<InitialEquipmentController>();
		}
		ctrl.ItemInitial(equipmentType);
		
		// Reaching 60 hides the card's start button completely. Reaching a lower maximum switches
		// the card to advance instead.
		if((level + 1) == 60){
			if(equipmentType == EnumController.EquipmentType.Staff) {
				staffStartUpGrade.gameObject.SetActive(false);
			} else if(equipmentType == EnumController.EquipmentType.Mask) {
				maskStartUpGrade.gameObject.SetActive(false);
			}
			return;
		} else if((level + 1) != 60 && (level + 1) == UserUpGrade.GetCurrentEquipmentMaxLevel(equipmentType))
		{
			SetToAdvanced();
		}
	}
	
	/// <summary>
	/// Writes "0" into the card's label and swaps its buttons and texture. The next click on that
	/// card then opens the advance panel.
	/// </summary>
	public void SetToAdvanced(){
		if(equipmentType == EnumController.EquipmentType.Staff) {
			staffUpGradeOrAdvanced.Text = "0";
			staffStartUpGrade.renderer.material.mainTexture = 
				Resources.Load("RoleUpGrade/advanced") as Texture;
			staffUpGradeBtn.gameObject.SetActive(false);
			staffUpAdvancedBtn.gameObject.SetActive(true);
		} else if(equipmentType == EnumController.EquipmentType.Mask) {
			maskUpGradeOrAdvanced.Text = "0";
			maskStartUpGrade.renderer.material.mainTexture = 
				Resources.Load("RoleUpGrade/advanced") as Texture;
			maskUpGradeBtn.gameObject.SetActive(false);
			maskUpAdvancedBtn.gameObject.SetActive(true);
		}
	}
}
