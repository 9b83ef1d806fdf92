/*
 * Fills the equipment upgrade screen for the Mask and Staff. InitialCommonController shows the
 * mask's blood and the staff's attack at their current levels, along with their descriptions.
 * InitialEquipmentController fills one equipment card with its name, icon, level, stats, cost and
 * rank. It also writes "1" (upgrade) or "0" (advance) into a label that the upgrade buttons read
 * later. ShowUpGradePanelController opens and closes the upgrade panel. All lookups use the
 * equipment enum's integer value, as a string, as the key into UserUpGrade and UserFile.
 */
using UnityEngine;
using System.Collections.Generic;
using EnumController;
using UserUp;

public class InitialCommonController : MonoBehaviour {
	public SpriteText damageVal;
	public SpriteText bloodVal;
	public SpriteText maskDesc;
	public SpriteText staffDesc;
	
	/// <summary>
	/// These base and correct values are cached in Start and reused by Initial, so Initial depends
	/// on Start having run first.
	/// </summary>
	int attackBase;
	int attackCorrect;
	int bloodBase;
	int bloodCorrect;
	string maskID;
	string staffID;	
	
	void Start () {
		maskID =((int)EquipmentType.Mask).ToString(); 
		staffID = ((int)EquipmentType.Staff).ToString();
		attackBase = UserUpGrade.GetValue(staffID, "AttackBase");
		attackCorrect = UserUpGrade.GetValue(staffID, "AttackCorrect");
		bloodBase = UserUpGrade.GetValue(maskID, "BloodBase");
		bloodCorrect = UserUpGrade.GetValue(maskID, "BloodCorrect");
		
		bloodVal.Text = UserUpGrade.GetEquipmentBloodAttri(Equipment.Mask.GetLevel(), bloodBase, bloodCorrect).ToString();
		damageVal.Text = UserUpGrade.GetEquipmentAttackAttri(Equipment.Staff.GetLevel(), attackBase, attackCorrect).ToString();
		maskDesc.Text = UserFile.Instance.ReadString(maskID, "Introduce", UserFile.Instance.m_hasRoleDicContent);
		staffDesc.Text = UserFile.Instance.ReadString(staffID, "Introduce", UserFile.Instance.m_hasRoleDicContent);
	}
	
	/// <summary>
	/// Redraws the same four texts as Start, using the cached values. UpGradeController calls it
	/// after a level-up so the totals show the new level.
	/// </summary>
	public void Initial(){
		bloodVal.Text = UserUpGrade.GetEquipmentBloodAttri(Equipment.Mask.GetLevel(), bloodBase, bloodCorrect).ToString();
		damageVal.Text = UserUpGrade.GetEquipmentAttackAttri(Equipment.Staff.GetLevel(), attackBase, attackCorrect).ToString();
		maskDesc.Text = UserFile.Instance.ReadString(maskID, "Introduce", UserFile.Instance.m_hasRoleDicContent);
		staffDesc.Text = UserFile.Instance.ReadString(staffID, "Introduce", UserFile.Instance.m_hasRoleDicContent);
	}
}

public class InitialEquipmentController : MonoBehaviour {
	public UIButton equipmentIcon;
	public SpriteText damage;
	public SpriteText blood;
	public SpriteText level; 
	public SpriteText coin;
	public SpriteText staffOrMask;
	public SpriteText upGradeOrAdvanced;
	public SpriteText name;
	public UIButton rankIcon;
	public SpriteText rankNum;
	public UIButton btn;
	public UIButton coinIcon;
	/// <summary>
	/// Start passes this inspector value to ItemInitial. ItemInitial's own parameter takes the same
	/// name, so inside ItemInitial the argument is used, not this field.
	/// </summary>
	public EquipmentType equipmentType;
	public UIButton upAdvancedBtn;
	public UIButton upGradeBtn;
	
	int attackBase;
	int attackCorrect;
	int bloodBase;
	int bloodCorrect;
	int upgradeUseMoneyBase;
	int upgradeUseMoneyCorrect;
	
	void Start () {
		ItemInitial(equipmentType);
	}
	
	/// <summary>
	/// Can be called again after an upgrade to rebuild the card for the new level.
	/// UpGradeController does this on the staff or mask card.
	/// </summary>
	public void ItemInitial(EquipmentType equipmentType){
		string id = ((int)equipmentType).ToString();
		attackBase = UserUpGrade.GetValue(id, "AttackBase");
		attackCorrect = UserUpGrade.GetValue(id, "AttackCorrect");
		bloodBase = UserUpGrade.GetValue(id, "BloodBase");
		bloodCorrect = UserUpGrade.GetValue(id, "BloodCorrect");
		upgradeUseMoneyBase = UserUpGrade.GetValue(id, "UpgradeUseMoneyBase");
		upgradeUseMoneyCorrect = UserUpGrade.GetValue(id, "UpgradeUseMoneyCorrect");
		name.Text = UserFile.Instance.ReadString(id, "Name", UserFile.Instance.m_hasRoleDicContent);
		equipmentIcon.renderer.material.mainTexture = Resources.Load("RoleUpGrade/" + 
			UserUpGrade.GetQuipmentIconName(equipmentType)) as Texture;
			
		int curLevel = 0;
		int maxLevel = 0;
		if(equipmentType == EquipmentType.Mask){
			curLevel = Equipment.Mask.GetLevel();	
			maxLevel = Equipment.Mask.GetMaxLevel();
		} else if(equipmentType == EquipmentType.Staff){
			curLevel = Equipment.Staff.GetLevel();	
			maxLevel = Equipment.Staff.GetMaxLevel();
		} else {
			// Only Mask and Staff have level data. Any other type stops here with an exception.
			throw new System.Exception("不存在该类型的装备！");
		}
		
		level.Text = "lv." + curLevel + "/" + maxLevel;
		blood.Text = UserUpGrade.GetEquipmentBloodAttri(curLevel, bloodBase, bloodCorrect).ToString();
		damage.Text = UserUpGrade.GetEquipmentAttackAttri(curLevel, attackBase, attackCorrect).ToString();
		
		// The order of checks matters. At 60/60 the first branch sets the advance texture, and the
		// level-60 block at the end then hides the button anyway. The curLevel == 60 branch is
		// reached only when maxLevel differs from 60.
		if(maxLevel == curLevel){
			btn.renderer.material.mainTexture = Resources.Load<Texture>("RoleUpGrade/advanced");
		} else if(curLevel == 60){
			btn.enabled = false;
			coin.Text = string.Empty;
		} else {
			btn.renderer.material.mainTexture = Resources.Load<Texture>("RoleUpGrade/upButtonIcon");
		}
		
		// "0" marks the card as advance and "1" as upgrade. UpGradeAndAdvancedBtnController uses
		// this text to decide which panel to open. The advance cost shown is the first of exactly
		// three "StepUsed" entries; any other count throws.
		if(curLevel == maxLevel && maxLevel != 60){
		upGradeOrAdvanced.Text = "0";
		List<string> coinValue = AdvancedController.GetCurrentMaterial(equipmentType, "StepUsed");
		if(coinValue == null || coinValue.Count != 3){
			throw new System.Exception("进阶所需素材异常！");	
		}
		coin.Text = coinValue[0];
		upAdvancedBtn.gameObject.SetActive(true);
		upGradeBtn.gameObject.SetActive(false);
		} else {
			upGradeOrAdvanced.Text = "1";
			upAdvancedBtn.gameObject.SetActive(false);
			upGradeBtn.gameObject.SetActive(true);
			coin.Text = UserUpGrade.GetTotalGoldForUpGrade(curLevel, upgradeUseMoneyBase, upgradeUseMoneyCorrect).ToString();	
		}
		
		string rankColour = string.Empty;
		string rankNumber = string.Empty;
		// Maps the max level to a rank colour and a suffix. 20 gives white. 25, 30, 35 and 40 give
		// green with "", "1", "2", "3". 45, 50, 55 and 60 give blue with the same suffixes. For
		// example, maxLevel 35 gives green "2". Any other max level throws.
		if(maxLevel == 20){
			rankColour = "white";
			rankNumber = string.Empty;
		} else if(maxLevel == 25){
			rankColour = "green";
			rankNumber = string.Empty;
		} else if(maxLevel == 30){
			rankColour = "green";
			rankNumber = "1";
		} else if(maxLevel == 35){
			rankColour = "green";
			rankNumber = "2";
		} else if(maxLevel == 40){
			rankColour = "green";
			rankNumber = "3";
		} else if(maxLevel == 45){
			rankColour = "blue";
			rankNumber = string.Empty;
		} else if(maxLevel == 50){
			rankColour = "blue";
			rankNumber = "1";
		} else if(maxLevel == 55){
			rankColour = "blue";
			rankNumber = "2";
		} else if(maxLevel == 60){
			rankColour = "blue";
			rankNumber = "3";
		} else {
			throw new System.Exception("已经不能再升阶了！");
		}
		
		rankIcon.renderer.material.mainTexture = Resources.Load<Texture2D>("RoleUpGrade/" + rankColour);
		// The white texture is still loaded, but the white rank hides its icon.
		if(rankColour == "white"){
			rankIcon.gameObject.SetActive(false);
		} else {
			rankIcon.gameObject.SetActive(true);
		}
		rankNum.Text = rankNumber;
		
		// At level 60 both the upgrade and advance buttons, the main button, and the coin text and
		// icon are hidden, whatever the branches above set.
		if(curLevel == 60)
		{
			upAdvancedBtn.gameObject.SetActive(false);
			upGradeBtn.gameObject.SetActive(false);
			btn.gameObject.SetActive(false);
			coin.gameObject.SetActive(false);
			coinIcon.gameObject.SetActive(false);
		}	
	}
}

public class ShowUpGradePanelController : MonoBehaviour {
	public UIPanelTab tab;
	public GameObject upGradePanel;
	public UIButton bg;
	
	void Start () {
		// The tab shows the upgrade panel and the background button hides it. Neither handler
		// changes any other state.
		tab.AddValueChangedDelegate(OnBtnClick);
		bg.SetValueChangedDelegate(OnBGBtnClick);
	}
	
	void OnBtnClick(IUIObject obj){
		upGradePanel.SetActive(true);
	}
	
	void OnBGBtnClick(IUIObject obj){
		upGradePanel.SetActive(false);
	}
}
