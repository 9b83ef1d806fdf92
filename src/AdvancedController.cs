/*
 * Runs the equipment rank-up panel for the mask or the staff, whichever the static equipmentType
 * names. It must be set before the panel is enabled. Each time the panel is enabled, Initial reads
 * the equipment's level and cap, its upgrade-cost parameters and the cost entry for the current
 * step from the data tables, then fills in the icons, rank labels and material count. A click on
 * the advance button checks materials and coins, deducts them, saves the next cap and shows a
 * success message. SetToUpGrade then switches that equipment's buttons back to normal upgrading.
 * The static GetMaterialList and GetCurrentMaterial parse the table entry and pick the step for
 * the current cap.
 */
using UnityEngine;
using System.Collections.Generic;
using Equipment;
using UserUp;

/*
 * 装备升阶总控
 */ 
public class AdvancedController : MonoBehaviour {

	//最大等级
	private int maxLevel;

	/// <summary>
	/// Current equipment level; OnAdvancedBtnClick proceeds only when it equals the equipment's
	/// current cap.
	/// </summary>
	private int level;
	
	//面具武器攻击力初始值
	private int attackBase;
	//面具武器攻击力修正值
	private int attackCorrect;
	//气血初始值
	private int bloodBase;
	//气血修正值
	private int bloodCorrect;
	
	//升级钱数初始值
	private int upgradeUseMoneyBase;
	
	/// <summary>
	/// Used with upgradeUseMoneyBase in SetToUpGrade to show the gold cost of the next normal
	/// upgrade at this level.
	/// </summary>
	private int upgradeUseMoneyCorrect;

	//当前装备等级的所需的材料清单
	private List<string> currentMaterial;
	//所需材料数量
	public List<int> needMaterialNum = new List<int>();

	/// <summary>
	/// Read from the goods table by material id and loaded from the MatTexture resource folder.
	/// </summary>
	private string materialIconName;

	//当前材料id
	private List<int> materialIDList = new List<int>();
	/// <summary>
	/// 材料字典
	/// </summary>
	private Dictionary<string,int> materialDic;

	/// <summary>
	/// Texture name under RoleUpGrade, chosen in Initial from maxLevel.
	/// </summary>
	private string currentRankIconName;

	/// <summary>
	/// Chosen in Initial and reused after a successful advance to paint the equipment's rank icon.
	/// </summary>
	private string afterAdvancedRankIconName;

	/// <summary>
	/// Owned count of the required material; stays 0 when the material is absent from materialDic.
	/// </summary>
	private int currentMaterialNumber;

	/// <summary>
	/// Required count, parsed from field 2 of the current step entry.
	/// </summary>
	private int needMaterialNumber;


	public UIButton currentRankIcon;
	
	public UIButton afterAdvancedRankIcon;
	
	public SpriteText currentRank;
	
	public SpriteText afterAdvancedRank;
	
	public SpriteText description;
	
	public UIButton materialIcon;
	
	
	public SpriteText totalMaterialNum;
	
	public SpriteText needGoldNum;
	
	private MaterialControl materialControl;
	
	/// <summary>
	/// Disabled after a successful advance and re-enabled only by Initial, so each enable allows at
	/// most one advance.
	/// </summary>
	public UIButton UpAdvancedBtn;
	/// <summary>
	/// 当前装备类型
	/// 	Mask 面具
	/// 	Staff 武器
	/// </summary>
	public static EnumController.EquipmentType equipmentType;
	
	public UIButton staffStartUpGrade;
	
	public SpriteText staffUpGradeCoin;
	
	public SpriteText staffUpGradeOrAdvanced;
	
	public UIButton maskStartAdvanced;
	
	public SpriteText maskAdvancedCoin;
	
	public SpriteText maskUpGradeOrAdvanced;
	

	
	/// <summary>
	/// 装备头像
	/// </summary>
	public UIButton equipIcon;
	
	public SpriteText totalCoin;
	
	public UIButton maskRankIcon;

	public SpriteText maskRankNum;
	
	public SpriteText maskLevel;
	
	public UIButton staffRankIcon;

	public SpriteText staffRankNum;
	
	public SpriteText staffLevel;

	public GameObject advancedWeaponsPopupPanel;

	public UIButton maskUpGradeBtn;

	public UIButton maskUpAdvancedBtn;

	public UIButton staffUpGradeBtn;

	public UIButton staffUpAdvancedBtn;

	public GameObject background;

	public UIButton matBtn;

	/// <summary>
	/// Material id from field 1 of the step entry, handed to MeiZiUpControl when the material
	/// button is clicked.
	/// </summary>
	private int beClickMatId;
	/// <summary>
	/// 成功提示框与背景点击事件
	/// </summary>
	/// <param name="obj"></param>
	public void OnSuccessTipsBGClick(IUIObject obj)
	{
		advancedWeaponsPopupPanel.SetActive(false);
	}
	// Use this for initialization
	void Start () {
		// Start runs only once, so the delegates are hooked once; the per-opening refresh is left
		// to OnEnable.
		UpAdvancedBtn.SetValueChangedDelegate(OnAdvancedBtnClick);
		matBtn.SetValueChangedDelegate(ShowMatFrom);
	}

    void OnEnable()
    {
        // Re-reads everything on each activation so the panel reflects the saved level, cap and
        // inventory.
        Initial();
    }

	public void ShowMatFrom(IUIObject obj)
	{
		MeiZiUpControl.self.DoShow(obj,true,beClickMatId);
	}

	public void Initial()
	{
		UpAdvancedBtn.controlIsEnabled = true;
		// The enum's numeric value as a string is the row key in both the role table and
		// UserUpGrade.
		string equipmentId = ((int) equipmentType).ToString();
		
		currentMaterialNumber = 0;
		
		materialControl = MaterialControl.instance;
		
		// This refers to MaterialControl's inventory table; nothing here copies it.
		materialDic = materialControl.m_hasMaterialTable;
		
		// For any other type, level and maxLevel keep whatever the previous call left.
		if (equipmentType == EnumController.EquipmentType.Mask)
		{
			level = Mask.GetLevel();
			
			maxLevel = Mask.GetMaxLevel();
		}
		else if (equipmentType == EnumController.EquipmentType.Staff)
		{
			level = Staff.GetLevel();
			
			maxLevel = Staff.GetMaxLevel();
			
		}
		
		attackBase = UserUpGrade.GetValue( equipmentId, "AttackBase");
		
		attackCorrect = UserUpGrade.GetValue(equipmentId, "AttackCorrect");

		bloodBase = UserUpGrade.GetValue(equipmentId, "BloodBase");

		bloodCorrect = UserUpGrade.GetValue(equipmentId, "BloodCorrect");

		upgradeUseMoneyBase = UserUpGrade.GetValue(equipmentId, "UpgradeUseMoneyBase");

		upgradeUseMoneyCorrect = UserUpGrade.GetValue(equipmentId, "UpgradeUseMoneyCorrect");
		
		// Step entry layout is [0] gold, [1] material id, [2] material count; for example
		// "500,1003,3" makes needGoldNum show 500.
		currentMaterial = AdvancedController.GetCurrentMaterial(equipmentType, "StepUsed");
		
		needGoldNum.Text = currentMaterial[0];
		
		materialIconName = UserFile.Instance.ReadString(currentMaterial[1], "IconName",UserFile.Instance.m_hasGoodsDicContent);
		beClickMatId = int.Parse(currentMaterial[1]);
		
		materialIcon.renderer.material.mainTexture = Resources.Load("MatTexture/" + materialIconName) as Texture;
		
		// The goods-table Rank is parsed as an int and cast to MaterialRank; any rank other than
		// white, green or blue leaves the background texture as it was.
		EnumController.MaterialRank matRank  = (EnumController.MaterialRank) (int.Parse(UserFile.Instance.ReadString(currentMaterial[1], "Rank", UserFile.Instance.m_hasGoodsDicContent)));
		
		if (matRank ==  EnumController.MaterialRank.White)
		{		
			materialIcon.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matWhite") as Texture;
		}
		else if (matRank == EnumController.MaterialRank.Green)
		{		
			materialIcon.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matGreen") as Texture;
		}
		else if (matRank == EnumController.MaterialRank.Blue)
		{		
			materialIcon.transform.Find("Icon Background").renderer.material.mainTexture = Resources.Load("MatTexture/matBlue") as Texture;		
		}
		
		if (materialDic.ContainsKey(currentMaterial[1]))
		{
			currentMaterialNumber = materialDic[currentMaterial[1]];
		}
		
		needMaterialNumber = int.Parse(currentMaterial[2]);
		
		// Only the required count is displayed, never the owned one; the colour set here is
		// overwritten further down.
		if (currentMaterialNumber < needMaterialNumber)
		{
			totalMaterialNum.Color = Color.red;
			totalMaterialNum.Text = needMaterialNumber.ToString();
		}
		else
		{
			totalMaterialNum.Text =  needMaterialNumber.ToString();
		}
		
		int nextLevel = 0;
		
		
		
		// Maps the cap to the current and next rank icon, the rank number and the next cap, in
		// steps of 5 from 20 to 55. For example, at maxLevel 40 the current rank is green 3, the
		// next is blue with no number, and nextLevel is 45. Any other cap, including 60, throws,
		// so Initial fails for fully advanced equipment.
		if (maxLevel == 20)
		{
			currentRankIconName = "white";
			
			currentRank.Text = string.Empty;
			
			afterAdvancedRankIconName = "green";
			
			afterAdvancedRank.Text = string.Empty;
			
			nextLevel = 25;
		}
		else if (maxLevel == 25)
		{
			currentRankIconName = "green";
			
			currentRank.Text = string.Empty;
			
			afterAdvancedRankIconName = "green";
			
			afterAdvancedRank.Text = "1";
			
			nextLevel = 30;
		}
		else if (maxLevel == 30)
		{
			currentRankIconName = "green";
			
			currentRank.Text = "1";
			
			afterAdvancedRankIconName = "green";
			
			afterAdvancedRank.Text = "2";
			
			nextLevel = 35;
		}
		else if (maxLevel == 35)
		{
			currentRankIconName = "green";
			
			currentRank.Text = "2";
			
			afterAdvancedRankIconName = "green";
			
			afterAdvancedRank.Text = "3";
			
			nextLevel = 40;
		}
		else if (maxLevel == 40)
		{
			currentRankIconName = "green";
			
			currentRank.Text = "3";
			
			afterAdvancedRankIconName = "blue";
			
			afterAdvancedRank.Text = string.Empty;
			
			nextLevel = 45;
		}
		else if (maxLevel == 45)
		{
			currentRankIconName = "blue";
			
			currentRank.Text = string.Empty;
			
			afterAdvancedRankIconName = "blue";
			
			afterAdvancedRank.Text = "1";
			
			nextLevel = 50;
		}
		else if (maxLevel == 50)
		{
			currentRankIconName = "blue";
			
			currentRank.Text = "1";
			
			afterAdvancedRankIconName = "blue";
			
			afterAdvancedRank.Text = "2";
			
			nextLevel = 55;
		}
		else if (maxLevel == 55)
		{
			currentRankIconName = "blue";
			
			currentRank.Text = "2";
			
			afterAdvancedRankIconName = "blue";
			
			afterAdvancedRank.Text = "3";
			
			nextLevel = 60;
		}
		else
		{
			
			throw new System.Exception("已经不能再升阶了！");
		}
		
		currentRankIcon.renderer.material.mainTexture = Resources.Load("RoleUpGrade/" + currentRankIconName) as Texture;
		
		afterAdvancedRankIcon.renderer.material.mainTexture = Resources.Load("RoleUpGrade/" + afterAdvancedRankIconName) as Texture;

		// Tells the player the cap the advance will unlock.
		description.Text = "等級最高可升至" +  nextLevel + "級";
		
		equipIcon.renderer.material.mainTexture = Resources.Load("RoleUpGrade/" + UserUpGrade.GetQuipmentIconName(equipmentType)) as Texture;


		
		// Resets to white first, because the label may still be red from an earlier opening when
		// materials were short.
		totalMaterialNum.Color = Color.white;
		
		if (currentMaterialNumber < needMaterialNumber)
		{
			totalMaterialNum.Color = Color.red;
		}
	

	}
	
	/// <summary>
	/// 获取升阶材料
	/// </summary>
	/// <param name="equipmentID">Equipment I.</param>
	/// <param name="keyWord">Key word.</param>
	public static List<List<string>> GetMaterialList(string equipmentID, string keyWord)
	{	
		
		// An empty list comes back when the table has no entry, and the indexing in
		// GetCurrentMaterial then throws.
		List<List<string>> materialList = new List<List<string>>();
		
		///读取进阶材料;分割；表示升不同阶需要不同材料
		string keyWordContent = UserFile.Instance.ReadString(equipmentID, keyWord, UserFile.Instance.m_hasRoleDicContent);
		
		if (string.IsNullOrEmpty(keyWordContent))
			
		{
			return materialList;
		}
		else
		{
			// Both ASCII and full-width semicolons separate the rank steps; each step's fields are
			// split on a comma, a right single quote or an apostrophe.
			string[] materialEntries = keyWordContent.Split(new char[] { ';', '；'});
			
			///便利每个材料，通过逗号分割材料
			for (int i = 0; i < materialEntries.Length; i ++)
			{
				///通过分割材料得到的单个数组，单个数组中每个值表示此阶升阶需要的货币，材料类型Id,材料数量
				materialList.Add(UserUpGrade.StringArrayToIList<string>(materialEntries[i].Split(new char[] { ',', '’', '\'' })));
			}
			
			return materialList;
		}
	}
	
	/// <summary>
	/// 获取当前装备升阶时所需要的材料
	/// </summary>
	/// <returns>The current material.</returns>
	/// <param name="equipment">Equipment.</param>
	/// <param name="keyWord">Keyword.</param>
	public static List<string> GetCurrentMaterial(EnumController.EquipmentType equipment, string keyWord)
	{
		// The step index comes from the saved cap, not from the maxLevel field, so the two static
		// helpers work without an instance.
		List<List<string>> materialContent = AdvancedController.GetMaterialList(((int) equipment).ToString(),keyWord);
		int index = 0;
		
		if (equipment == EnumController.EquipmentType.Mask)
		{
			index = UserUpGrade.GetIndexByUserMaxLevel(Mask.GetMaxLevel());
		}
		else if (equipment == EnumController.EquipmentType.Staff)
		{
			index = UserUpGrade.GetIndexByUserMaxLevel(Staff.GetMaxLevel());
		}
		else
		{
			// Types other than mask and staff have no cap to index by.
			throw new System.Exception("装备类型不存在！101");
		}
		
		// Throws ArgumentOutOfRangeException when the cap's index passes the number of steps in
		// the table.
		return materialContent[index]; 
	}
	
	/// <summary>
	/// 升阶按钮的事件
	/// </summary>
	public void OnAdvancedBtnClick(IUIObject obj)
	{
		// Levels above 60 throw, and so does any level below the current cap (final else); only a
		// level sitting exactly at the cap can advance.
		if (level > 60)
		{
			throw new System.Exception("装备等级超过60级！");
		}
		else if (level ==  UserUpGrade.GetCurrentEquipmentMaxLevel(equipmentType))
		{
			//没有足够的材料
			if (!materialDic.ContainsKey(currentMaterial[1]))
			{
				// The material is missing from the inventory entirely: hide the background and
				// popup and show the shortage message, charging nothing.
				background.SetActive(false);
				advancedWeaponsPopupPanel.SetActive(false);
				LoadResourceController.ShowShortOfMaterials();
				return;
			}
			
			if (currentMaterialNumber < needMaterialNumber)
			{
				background.SetActive(false);
				advancedWeaponsPopupPanel.SetActive(false);
				LoadResourceController.ShowShortOfMaterials();
				return;
			}
			
			// For example, 1200 coins and a cost of 500 leave 700 to save; a negative result means
			// the player can't afford it.
			int coinsLeft = CommonMethods.UserGold.GetCoin() - int.Parse(currentMaterial[0]);
			
			if (coinsLeft < 0)
			{
				background.SetActive(false);
				advancedWeaponsPopupPanel.SetActive(false);
				LoadResourceController.ShowShortOfCoins();
				return;
			}

			// Passes the count left after paying (owned 5, needed 3 gives 2); materials are saved
			// before the coins.
			materialControl.AddData(currentMaterial[1],currentMaterialNumber - needMaterialNumber);
			materialControl.SaveData();
			CommonMethods.UserGold.SaveCoin(coinsLeft);

			// Blocks a second click from paying again before Initial re-enables the button.
			UpAdvancedBtn.controlIsEnabled = false;


			if (equipmentType == EnumController.EquipmentType.Mask)
			{
				// maxLevel is cast to a rank-up line and the line after it is saved as the new
				// cap. The level and maxLevel fields themselves stay unchanged until the next
				// Initial.
				Mask.SaveMaxLevel((int) UserUpGrade.GetTheNextEquipMentRankUpLine((EnumController.EquipMentRankUpLine) maxLevel));
			}
			else if (equipmentType == EnumController.EquipmentType.Staff)
			{
				Staff.SaveMaxLevel((int) UserUpGrade.GetTheNextEquipMentRankUpLine((EnumController.EquipMentRankUpLine) maxLevel));
			}
			else
			{
				throw new System.Exception("不存在该类型的装备！");
			}

			// The callback, run when the message is dismissed, closes the upgrade background and
			// hides the upgrade success view.
			LoadResourceController.ShowAdvancedSuccessMessage((p)=>{
				UpGradeAndAdvancedBtnController.instance.OnBackgroundBtnClick(null);
				UpgradeSuccess.HideUpgrade();
			},null,false);
				
			totalCoin.Text = CommonMethods.UserGold.GetCoin().ToString();
			
			// Uses the level and cost fields from Initial, but reads the newly saved cap through
			// GetMaxLevel.
			SetToUpGrade();
			
			if (equipmentType == EnumController.EquipmentType.Mask)
			{
				maskRankIcon.gameObject.SetActive(true);
				// Shows the rank chosen in Initial as the one after the advance.
				maskRankIcon.renderer.material.mainTexture = Resources.Load<Texture2D>("RoleUpGrade/" + afterAdvancedRankIconName);
				maskRankNum.Text = afterAdvancedRank.Text;
			}
			else if (equipmentType == EnumController.EquipmentType.Staff)
			{
				staffRankIcon.gameObject.SetActive(true);
				staffRankIcon.renderer.material.mainTexture = Resources.Load<Texture2D>("RoleUpGrade/" + afterAdvancedRankIconName);
				staffRankNum.Text = afterAdvancedRank.Text;
			}
		}
		else
		{
			throw new System.Exception("装备进阶异常！");
		}
		
	}
	/// <summary>
	/// 设置为升级按钮
	/// </summary>
	public void SetToUpGrade()
	{
		// Shows the upgrade icon, the gold cost for the current level and "lv.level/cap", then
		// swaps the advance button for the upgrade button. The mask branch writes to fields named
		// maskStartAdvanced and maskAdvancedCoin.
		if (equipmentType == EnumController.EquipmentType.Staff)
		{	
			staffUpGradeOrAdvanced.Text = "1";
			staffStartUpGrade.renderer.material.mainTexture = Resources.Load("RoleUpGrade/upButtonIcon") as Texture;
			staffUpGradeCoin.Text = UserUpGrade.GetTotalGoldForUpGrade(level, upgradeUseMoneyBase, upgradeUseMoneyCorrect).ToString();
			staffLevel.Text = "lv." + level + "/" + Staff.GetMaxLevel();
			staffUpGradeBtn.gameObject.SetActive(true);
			staffUpAdvancedBtn.gameObject.SetActive(false);
		}
		else if (equipmentType == EnumController.EquipmentType.Mask)
		{
			maskUpGradeOrAdvanced.Text = "1";
			maskStartAdvanced.renderer.material.mainTexture = Resources.Load("RoleUpGrade/upButtonIcon") as Texture;
			maskAdvancedCoin.Text = UserUpGrade.GetTotalGoldForUpGrade(level, upgradeUseMoneyBase, upgradeUseMoneyCorrect).ToString();
			maskLevel.Text = "lv." + level + "/" + Mask.GetMaxLevel();
			maskUpGradeBtn.gameObject.SetActive(true);
			maskUpAdvancedBtn.gameObject.SetActive(false);
		}
		
		
	}
	
}
