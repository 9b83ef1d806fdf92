/*
 * Drives a two-page forest upgrade menu made of five item widgets. It reads each building's
 * configuration and shows the building's name, level, stat and lock state, then attaches a table
 * of values to the item's buy and upgrade buttons. When the object is enabled while
 * AssistAttackController's flag is set, BuildForestList fills the items and every item is offset
 * by +gap on x. LateUpdate then starts a staggered slide back into place. Click handlers read the
 * attached table, spend coins through CommonMethods.UserGold, write the new level to PlayerPrefs
 * and call BuildForestList again so the widgets match the saved state. The arrow buttons slide the
 * items by gap to switch between the pages tracked in current's text.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 层级按钮初始化
/// </summary>
public class Initial : MonoBehaviour
{
	/// <summary>
	/// 所有item
	/// </summary>
	public List<GameObject> items;
	/// <summary>
	/// 解锁文字
	/// </summary>
	public List<GameObject> UnlockTexts;
	/// <summary>
	/// 升级界面
	/// </summary>
	public UIButton UpGradeSubPanel;
	
	/// <summary>
	/// 升级界面中的图片
	/// </summary>
	public UIButton upGradeIcon;
	/// <summary>
	/// 升级界面中的当前等级
	/// </summary>
	public SpriteText upGradeCurrentLevel;
	/// <summary>
	/// 升级界面中的下一级等级
	/// </summary>
	public SpriteText upGradeNextLevel;
	/// <summary>
	/// 升级界面中的当前等级属性
	/// </summary>
	public SpriteText upGradeCurrentAttri;
	/// <summary>
	/// 升级界面中的下一级属性
	/// </summary>
	public SpriteText upGradeNextAttri;
	/// <summary>
	/// 升级界面中的显示当前金币数
	/// </summary>
	public SpriteText upGradeCoinVal;
	/// <summary>
	/// 升级界面属性图标
	/// </summary>
	public UIButton upGradeAttriIcon;
	/// <summary>
	/// 升级按钮
	/// </summary>
	public UIButton upGradeBtn;
	
	/// <summary>
	/// 特殊攻击槽位置
	/// </summary>
	public GameObject secondaryAttackPanel;
	
	/// <summary>
	/// Refreshed with the stored coin total after every successful purchase or upgrade.
	/// </summary>
	public SpriteText ownerCoin;
	
	public GameObject parentObj;
	
	/// <summary>
	/// Page arrows, bound in Start to OnLeftBtnClick and OnRightBtnClick.
	/// </summary>
	public UIButton leftBtn,rightBtn;
	
	/// <summary>
	/// current's text is the only page state: the arrow handlers compare it against the exact
	/// strings "1" and "2", and OnEnable resets it to "1".
	/// </summary>
	public SpriteText current, max;
	
	/// <summary>
	/// ShowUpGradePanel sets its alpha to 0 and fades it to 1 when the upgrade panel opens.
	/// OnCancleBtnClick fades it back to 0.
	/// </summary>
	public GameObject blackBackground;
	
	/// <summary>
	/// Bound in Start to OnCancleBtnClick, which closes the upgrade panel with an animation.
	/// </summary>
	public UIButton cancel;
	
	/// <summary>
	/// Tint applied to the icon of an item whose unlock level has not been reached. Each colour
	/// channel is 34/255, about 0.13.
	/// </summary>
	private Color gray = new Color (34 / 255f, 34 / 255f, 34 / 255f, 1);
	/// <summary>
	/// Base start delay for the slide tweens. Each further item adds 0.1 s on top of it.
	/// </summary>
	private float delay = 0.005f;
	/// <summary>
	/// Duration in seconds of every item slide.
	/// </summary>
	private float time = 0.8f;
	/// <summary>
	/// Easing used for all item slides in this class.
	/// </summary>
	private iTween.EaseType type = iTween.EaseType.easeOutBack;
	
	/// <summary>
	/// Horizontal offset in local units. Items start +gap to the side when the menu opens, items 3
	/// and 4 sit gap beyond items 0 and 1, and the page switch shifts everything by gap.
	/// </summary>
	private float gap = 20f;
	
	/// <summary>
	/// Passed to every DoScaleTransparent call together with the recorded unlock text scale.
	/// </summary>
	private Vector2 vector = new Vector2(0.6f, 0.6f);

	/// <summary>
	/// 林中各个建筑的配置文件
	/// </summary>
	private FD_ForrestConfiguration forrestConfiguration;
	
	/// <summary>
	/// Set by OnEnable after the items are offset. LateUpdate clears it and runs DoTranslateFrom
	/// once.
	/// </summary>
	private bool startMove = false;
	
	/// <summary>
	/// Looked up in BuildForestList and used for the language code, the game level and the special
	/// attack slot count.
	/// </summary>
	private UserProfileManager userProfile;

	private LanguageManager langMan;

	/// <summary>
	/// Found in Start. It plays the randomly chosen upgrade sound in OnUpGradeBtnClick.
	/// </summary>
	private MusicPlayer music;
	
	/// <summary>
	/// Static reference to the most recently awakened instance.
	/// </summary>
	public static Initial self;
	
	/// <summary>
	/// Rest positions of the five items on page 1. They are the targets of the entry slide and the
	/// left arrow, and the right arrow subtracts gap from them.
	/// </summary>
	private Vector3 items0Pos,items1Pos,items2Pos,items3Pos,items4Pos;
	
	/// <summary>
	/// Captured from the first unlock text. Every unlock text animation uses this scale, so all
	/// five texts share it.
	/// </summary>
	private Vector3 unlockTextsScale;
	
	/// <summary>
	/// Records the layout before any animation moves the items. The items list needs at least five
	/// entries and UnlockTexts at least one.
	/// </summary>
	private void Awake ()
	{
		self = this;
	
		items0Pos = items [0].transform.localPosition;
		items1Pos = items [1].transform.localPosition;
		items2Pos = items [2].transform.localPosition;
		// Items 3 and 4 are placed gap to the side of items 0 and 1. For example, items0Pos (0,
		// 50, 0) puts items[3] at (20, 50, 0). A shift of -gap on page 2 therefore lands them
		// exactly where items 0 and 1 rest.
		items [3].transform.localPosition = items0Pos + new Vector3 (gap, 0, 0);
		items [4].transform.localPosition = items1Pos + new Vector3 (gap, 0, 0);
		items3Pos = items [3].transform.localPosition;
		items4Pos = items [4].transform.localPosition;
		
		unlockTextsScale = UnlockTexts [0].transform.localScale;
	}

	// Use this for initialization
	void  Start ()
	{
		// Binds the arrow and cancel buttons once. The item buttons are bound separately on each
		// BuildForestList run.
		leftBtn.SetValueChangedDelegate (OnLeftBtnClick);
		rightBtn.SetValueChangedDelegate (OnRightBtnClick);
		cancel.SetValueChangedDelegate (OnCancleBtnClick);
		// Requires a scene object named "Audio" that carries a MusicPlayer.
		music = GameObject.Find ("Audio").GetComponent<MusicPlayer> ();
	}
	
	void LateUpdate ()
	{
		// Consumes the flag so the entry animation starts only once per OnEnable that set it.
		if (startMove) {
			startMove = false;
			DoTranslateFrom ();
		}
	}
	
	/** entry show **/
	private void DoTranslateFrom ()
	{
		// Tweens still running on the items are removed first. Each item then slides to its rest
		// position, with start delays of 0.005, 0.105, 0.205, 0.305 and 0.405 s by index.
		AnimationController.RemoveItween (items);
		AnimationController.instance.DoTranslateTo (items [0], items0Pos, time, delay, null, type, true);
		AnimationController.instance.DoTranslateTo (items [1], items1Pos, time, delay + 0.1f, null, type, true);
		AnimationController.instance.DoTranslateTo (items [2], items2Pos, time, delay + 0.2f, null, type, true);
		AnimationController.instance.DoTranslateTo (items [3], items3Pos, time, delay + 0.3f, null, type, true);
		AnimationController.instance.DoTranslateTo (items [4], items4Pos, time, delay + 0.4f, null, type, true);
		
		// Only unlock texts 0 to 2 are animated here, matching page 1. Texts 3 and 4 are animated
		// by the right arrow.
		ScaleTransparentController.DoScaleTransparent (UnlockTexts [0], 0.1f, vector, unlockTextsScale);
		ScaleTransparentController.DoScaleTransparent (UnlockTexts [1], 0.2f, vector, unlockTextsScale);
		ScaleTransparentController.DoScaleTransparent (UnlockTexts [2], 0.3f, vector, unlockTextsScale);
	}
	
	void OnEnable ()
	{
		// Rebuilding happens only when AssistAttackController has raised its static flag.
		// Resetting the flag straight away means the next enable without the flag leaves the menu
		// as it was.
		if (AssistAttackController.clickAssistAttackText) {
			AssistAttackController.clickAssistAttackText = false;
			UpGradeSubPanel.gameObject.SetActive (false);
			langMan = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ();
			// The items are filled before they are offset, and current is reset to page 1 to match
			// the layout that DoTranslateFrom restores.
			BuildForestList ();
			current.Text = "1";
		
			// Every item starts +gap from its rest position, so the slide started in LateUpdate
			// moves each one back by gap. For item 3 this is items0Pos plus twice gap.
			items [0].transform.localPosition = items0Pos + new Vector3 (gap, 0, 0);
			items [1].transform.localPosition = items1Pos + new Vector3 (gap, 0, 0);
			items [2].transform.localPosition = items2Pos + new Vector3 (gap, 0, 0);
			items [3].transform.localPosition = items3Pos + new Vector3 (gap, 0, 0);
			items [4].transform.localPosition = items4Pos + new Vector3 (gap, 0, 0);
		
			startMove = true;
		}
	}
	
	/// <summary>
	/// 创建林中各个建筑的配置列表
	/// </summary>
	private void BuildForestList ()
	{
		/** 用于遍历后续显示xy **/
		int mark = 0;
		// Each configuration node consumes the next entry of items, so forrestArray must not hold
		// more nodes than items has. mark equals the node's zero-based position and is stored as
		// "index".
		int itemIndex = 0;
		
		forrestConfiguration = GameObject.Find ("ForrestConfiguration").GetComponent<FD_ForrestConfiguration> ();
		userProfile = GameObject.Find ("UserProfile").GetComponent<UserProfileManager> ();
		
		// Each entry is a node name, used both to look up its definition and to pick the stat
		// model below.
		ArrayList forrestArray = forrestConfiguration.GetForrestArray ();
		/** 遍历林中各个建筑的配置列表 */
		foreach (string node in forrestArray) {
			GameObject item = items [itemIndex++];
			
			StarStrike_ObjectDefinition sso = forrestConfiguration.GetDefinition (node);
			
			string unitName;
			if (sso.HasAttribute ("UnitName")) {
				unitName = sso.GetAttributeValue ("UnitName");
			} else {
				unitName = "-";
			}
			/** up grade btn "data" content container **/
			Hashtable partTable;
			
			// These three nodes compute stats from base plus per-level increments. Every other
			// node reads its stats from a list of per-level entries.
			if (node == "01Trees" || node == "02Squirrel" || node == "03Elephant") {
				/**get last lvl **/
				int lvl = int.Parse (sso.GetAttributeValue ("maxLevel"));
				
				// Any attribute missing from the definition defaults to "0" before parsing.
				int baseAttack = int.Parse (sso.HasAttribute ("baseAttack") ? sso.GetAttributeValue ("baseAttack") : "0");
				int correctAttack = int.Parse (sso.HasAttribute ("correctAttack") ? sso.GetAttributeValue ("correctAttack") : "0");
				
				int baseBlood = int.Parse (sso.HasAttribute ("baseBlood") ? sso.GetAttributeValue ("baseBlood") : "0");
				int correctBlood = int.Parse (sso.HasAttribute ("correctBlood") ? sso.GetAttributeValue ("correctBlood") : "0");
				
				int baseUpGradeCoin = int.Parse (sso.HasAttribute ("baseCoin") ? sso.GetAttributeValue ("baseCoin") : "0");
				int correctUpGradeCoin = int.Parse (sso.HasAttribute ("correctCoin") ? sso.GetAttributeValue ("correctCoin") : "0");
				
				int price = int.Parse (sso.HasAttribute ("price") ? sso.GetAttributeValue ("price") : "0");
				
				// A maxLevel of zero or less leaves this item's widgets, button data and delegates
				// untouched.
				if (lvl > 0) {
					int currentLevel = 0, nextLevel = 0;
					
					/*** 获取当前成员的等级信息 ***/
					if (PlayerPrefs.HasKey (sso.GetAttributeValue ("key"))) {
						// The saved level is stored under the definition's "key" attribute. An
						// absent key leaves 0, meaning not owned.
						currentLevel = PlayerPrefs.GetInt (sso.GetAttributeValue ("key"));
					}
					/*** 显示成员名称和描述信息 ***/
					SpriteText nameText = (SpriteText)item.transform.Find ("Name").GetComponent ("SpriteText");
					SpriteText descText = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("Description").GetComponent ("SpriteText");
					
					// Only these four language codes have their own prefixed attributes. Any other
					// code falls back to the plain "UnitName" and "Description".
					if (userProfile.getLangCode () == "zh-Hans") {
						nameText.Text = sso.GetAttributeValue ("zh-Hans_UnitName");
						descText.Text = sso.GetAttributeValue ("zh-Hans_Description");
					} else if (userProfile.getLangCode () == "zh-Hant") {
						nameText.Text = sso.GetAttributeValue ("zh-Hant_UnitName");
						descText.Text = sso.GetAttributeValue ("zh-Hant_Description");
					} else if (userProfile.getLangCode () == "ja") {
						nameText.Text = sso.GetAttributeValue ("ja_UnitName");
						descText.Text = sso.GetAttributeValue ("ja_Description");
					} else if (userProfile.getLangCode () == "ko") {
						nameText.Text = sso.GetAttributeValue ("ko_UnitName");
						descText.Text = sso.GetAttributeValue ("ko_Description");
					} else {
						nameText.Text = sso.GetAttributeValue ("UnitName");
						descText.Text = sso.GetAttributeValue ("Description");
					}
					
					
					SpriteText currentLevelText = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("levelIcon").GetComponent ("SpriteText");
					
					// This button is found under the "UnlockText" child and is only shown in the
					// locked branch below.
					UIButton upgradeBtn = (UIButton)item.transform.Find ("UnlockText").GetComponent (typeof(UIButton));
					
					UIButton attriIcon = (UIButton)item.transform.Find ("AttriAndLevel").Find ("Attribute").Find ("AttriIcon").GetComponent ("UIButton");
					
					// -1 marks an attribute the item does not have, the same value GetAttri
					// returns for a zero result.
					int 
						attack = -1, 
						blood = -1;
					
					UIButton buyBtn = (UIButton)item.transform.Find ("BuyBtn").GetComponent (typeof(UIButton));
					UIButton upGradeBtn = (UIButton)item.transform.Find ("UpGradeBtn").GetComponent (typeof(UIButton));
					SpriteText attriAndLevel = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("levelIcon").Find ("LevelVal").GetComponent ("SpriteText");
					
					// Three ownership cases follow. A purchasable item not yet bought shows level
					// 1 and only the buy button. A free item at level 0 is granted level 1 and
					// saved immediately. An owned item shows its saved level with the upgrade
					// button.
					if (sso.GetAttributeValue ("needToBuy") == "1" && currentLevel == 0) {
						attriAndLevel.Text = "1";
						SetToVisible (new List<MonoBehaviour> () { buyBtn });
						SetToInvisible (new List<MonoBehaviour> () { upGradeBtn });
					} else if (currentLevel == 0 && sso.GetAttributeValue ("needToBuy") == "0") {
						currentLevel = 1;
						PlayerPrefs.SetInt (sso.GetAttributeValue ("key"), currentLevel);
						
						attriAndLevel.Text = currentLevel.ToString ();
						SetToInvisible (new List<MonoBehaviour> () { buyBtn });
						SetToVisible (new List<MonoBehaviour> () { upGradeBtn });
					} else {
						attriAndLevel.Text = currentLevel.ToString ();
						SetToInvisible (new List<MonoBehaviour> () { buyBtn });
						SetToVisible (new List<MonoBehaviour> () { upGradeBtn });
					}
					
					// nextLevel is capped at maxLevel. With maxLevel 5, level 3 gives 4, and level
					// 5 gives 5, which later hides both buttons.
					if (currentLevel < lvl) {
						nextLevel = currentLevel + 1;
					} else {
						nextLevel = currentLevel;
					}
					
					SpriteText buyCoinText = (SpriteText)item.transform.Find ("BuyBtn").Find ("CoinVal").GetComponent ("SpriteText");
					
					/*** 当前等级属性 ***/
					SpriteText attriAndLevelVal = (SpriteText)item.transform.Find ("AttriAndLevel").GetComponent ("SpriteText");
					
					SpriteText UnLockDescription = (SpriteText)item.transform.Find ("UnLockDescription").GetComponent ("SpriteText");
					
					// Stats use the current level. An unbought item keeps level 0 here, so
					// GetAttri returns base minus one increment: base 100 with correct 20 gives
					// 80.
					attack = GetAttri (currentLevel, baseAttack, correctAttack);
					
					blood = GetAttri (currentLevel, baseBlood, correctBlood);
					
					buyCoinText.Text = price.ToString ();
					
					UIButton menuIcon = (UIButton)item.transform.Find ("Icon").GetComponent ("UIButton");
					
					// The icon texture is loaded from Resources under "Images/" plus the
					// definition's "icon" attribute.
					menuIcon.SetTexture (Resources.Load<Texture2D> ("Images/" + sso.GetAttributeValue ("icon")));
					
					if (sso.HasAttribute ("UnlockLevel")) {
						int unlockLevel = int.Parse (sso.GetAttributeValue ("UnlockLevel"));
					
						// Once the player's game level reaches the unlock level, attack is shown
						// if present, otherwise blood. With both at -1 the value text is left as
						// it was.
						if (userProfile.getGameLevel () >= unlockLevel) {
							SpriteText content = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("Attribute").Find ("AttriVal").GetComponent ("SpriteText");
							if (attack > -1) {
								content.Text = attack.ToString ();
						
								attriIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Common/attackIcon");
							} else if (blood > -1) {
								content.Text = blood.ToString ();
								attriIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Common/Blood");
							}
						} else {
							// In the locked case the notice text carries the unlock level, the
							// notice widgets are shown, the buy, upgrade and attribute widgets are
							// pushed out of view, and the icon is tinted gray. Button data and
							// delegates are still assigned below.
							UnLockDescription.Text = "准备中，" + unlockLevel + "关登场，敬请期待哦~";
							SetToVisible (new List<MonoBehaviour> () { upgradeBtn, UnLockDescription });
							SetToInvisible (new List<MonoBehaviour> () { buyBtn, upGradeBtn, attriAndLevelVal });
							menuIcon.gameObject.renderer.material.SetColor ("_TintColor", gray);
						}
					}
					
					// This table becomes the Data of both the buy and the upgrade button, and
					// every click handler reads its values from it. Hashtable.Add throws on a
					// duplicate key, so each key is added exactly once.
					partTable = new Hashtable ();
					partTable.Add ("type", "Forest");
					partTable.Add ("objName", node);
					partTable.Add ("index", mark);
					partTable.Add ("key", sso.GetAttributeValue ("key"));
					partTable.Add ("currentLevel", currentLevel);
					// The upgrade cost is evaluated at nextLevel. For example, baseCoin 100,
					// correctCoin 50 and nextLevel 3 give 200. A result of 0 is stored as -1.
					partTable.Add ("nextLevelPrice", GetUpGradeCoin (nextLevel, baseUpGradeCoin, correctUpGradeCoin));
					partTable.Add ("attack", attack);
					partTable.Add ("health", blood);
					partTable.Add ("nextLevel", nextLevel);
					partTable.Add ("attriAndLevel", attriAndLevelVal);
					
					
					
					// Next-level stats are stored for the upgrade panel preview. At max level they
					// equal the current stats, because nextLevel equals currentLevel.
					int nextAttack = GetAttri (nextLevel, baseAttack, correctAttack);
					int nextHealth = GetAttri (nextLevel, baseBlood, correctBlood);
					
					partTable.Add ("nextAttack", nextAttack);
					partTable.Add ("nextHealth", nextHealth);
					
					partTable.Add ("unlockLevel", sso.GetAttributeValue ("UnlockLevel"));
					
					// The purchase price from the "price" attribute, read by ShowBuyPanel. In this
					// branch it differs from nextLevelPrice.
					partTable.Add ("price", price);
					
					// Name and description use the same language prefixes as the labels above.
					if (userProfile.getLangCode () == "zh-Hans" || userProfile.getLangCode () == "zh-Hant" || userProfile.getLangCode () == "ja" || userProfile.getLangCode () == "ko") {
						partTable.Add ("name", sso.GetAttributeValue (userProfile.getLangCode () + "_UnitName"));
						partTable.Add ("description", sso.GetAttributeValue (userProfile.getLangCode () + "_Description"));
					} else {
						partTable.Add ("name", sso.GetAttributeValue ("UnitName"));
						partTable.Add ("description", sso.GetAttributeValue ("Description"));
					}
					
					partTable.Add ("icon", sso.GetAttributeValue ("icon"));
					
					buyBtn.Data = partTable;
					upGradeBtn.Data = partTable;
					
					// When no further level exists (currentLevel equals nextLevel), both buttons
					// are pushed out of view.
					if (currentLevel == nextLevel || name == "06NewSpecialAttackSlot" || name == "05LittleTreePlants") {
						SetToInvisible (new List<MonoBehaviour> () { buyBtn, upGradeBtn });
					}
					// For this node the attribute block is hidden, and the upgrade button goes to
					// ShowUpGradePanel2, which upgrades without opening the panel.
					if (node.Equals ("06NewSpecialAttackSlot")) {
						SpriteText attriOnly = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("Attribute").GetComponent ("SpriteText");
						SetToInvisible (new List<MonoBehaviour> () { attriOnly });
						buyBtn.SetValueChangedDelegate (ShowBuyPanel);
						upGradeBtn.SetValueChangedDelegate (ShowUpGradePanel2);
					} else {
						buyBtn.SetValueChangedDelegate (ShowBuyPanel);
						upGradeBtn.SetValueChangedDelegate (ShowUpGradePanel);
					}
				}
			} else {
			
				/*** get lastest lvl ***/
				ArrayList levelList = sso.GetLevelArray ("level");
				// The maximum level is the number of level entries. For "05LittleTreePlants" it is
				// forced to 3, so that list needs at least three entries for levelList[nextLevel -
				// 1] to stay in range.
				int lvl = levelList.Count;
				
				if (node == "05LittleTreePlants") {
					lvl = 3;
				}
				
				// An empty level list leaves the item untouched, because every index below assumes
				// at least one entry.
				if (levelList.Count > 0) {
					int currentLevel = 0, nextLevel = 0;
					
					/*** 获取当前成员的等级信息 ***/
					if (PlayerPrefs.HasKey (sso.GetAttributeValue ("key"))) {
						currentLevel = PlayerPrefs.GetInt (sso.GetAttributeValue ("key"));
					}
					/*** 显示成员名称和描述信息 ***/
					SpriteText nameText = (SpriteText)item.transform.Find ("Name").GetComponent ("SpriteText");
					SpriteText descText = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("Description").GetComponent ("SpriteText");
					if (userProfile.getLangCode () == "zh-Hans") {
						nameText.Text = sso.GetAttributeValue ("zh-Hans_UnitName");
						descText.Text = sso.GetAttributeValue ("zh-Hans_Description");
					} else if (userProfile.getLangCode () == "zh-Hant") {
						nameText.Text = sso.GetAttributeValue ("zh-Hant_UnitName");
						descText.Text = sso.GetAttributeValue ("zh-Hant_Description");
					} else if (userProfile.getLangCode () == "ja") {
						nameText.Text = sso.GetAttributeValue ("ja_UnitName");
						descText.Text = sso.GetAttributeValue ("ja_Description");
					} else if (userProfile.getLangCode () == "ko") {
						nameText.Text = sso.GetAttributeValue ("ko_UnitName");
						descText.Text = sso.GetAttributeValue ("ko_Description");
					} else {
						nameText.Text = sso.GetAttributeValue ("UnitName");
						descText.Text = sso.GetAttributeValue ("Description");
					}
					
					
					SpriteText currentLevelText = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("levelIcon").GetComponent ("SpriteText");
					
					UIButton upgradeBtn = (UIButton)item.transform.Find ("UnlockText").GetComponent (typeof(UIButton));
					
					FD_ObjectLevelDefinition currentPart;//当前等级的信息
					FD_ObjectLevelDefinition nextPart = null;//升级时候的信息
					
					UIButton attriIcon = (UIButton)item.transform.Find ("AttriAndLevel").Find ("Attribute").Find ("AttriIcon").GetComponent ("UIButton");
					int 
						upGradeCoin = 0,
						attack = -1, 
						blood = -1;
					UIButton buyBtn = (UIButton)item.transform.Find ("BuyBtn").GetComponent (typeof(UIButton));
					UIButton upGradeBtn = (UIButton)item.transform.Find ("UpGradeBtn").GetComponent (typeof(UIButton));
					SpriteText attriAndLevel = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("levelIcon").Find ("LevelVal").GetComponent ("SpriteText");
					
					// Entry selection: an unbought item previews entry 0, the level 1 data.
					// Otherwise entry currentLevel - 1 is used, so a saved level must not exceed
					// levelList.Count.
					if (sso.GetAttributeValue ("needToBuy") == "1" && currentLevel == 0) {
						currentPart = levelList [currentLevel] as FD_ObjectLevelDefinition;
						attriAndLevel.Text = "1";
						
						SetToVisible (new List<MonoBehaviour> () { buyBtn });
						SetToInvisible (new List<MonoBehaviour> () { upGradeBtn });
						
					} else if (currentLevel == 0 && sso.GetAttributeValue ("needToBuy") == "0") {
						currentLevel = 1;
						PlayerPrefs.SetInt (sso.GetAttributeValue ("key"), currentLevel);
						
						currentPart = levelList [currentLevel - 1] as FD_ObjectLevelDefinition;
						attriAndLevel.Text = currentLevel.ToString ();
						SetToInvisible (new List<MonoBehaviour> () { buyBtn });
						SetToVisible (new List<MonoBehaviour> () { upGradeBtn });
					} else {
						currentPart = levelList [currentLevel - 1] as FD_ObjectLevelDefinition;
						attriAndLevel.Text = currentLevel.ToString ();
						SetToInvisible (new List<MonoBehaviour> () { buyBtn });
						SetToVisible (new List<MonoBehaviour> () { upGradeBtn });
					}
					
					if (currentLevel < lvl) {
						nextLevel = currentLevel + 1;
					} else {
						nextLevel = currentLevel;
					}
					// nextPart is the entry for nextLevel. With four entries and level 2 it is
					// levelList[2]. At max level it is the same entry as currentPart.
					nextPart = levelList [nextLevel - 1] as FD_ObjectLevelDefinition;
					SpriteText upGradeCoinText = (SpriteText)item.transform.Find ("BuyBtn").Find ("CoinVal").GetComponent ("SpriteText");
					
					/*** 当前等级属性 ***/
					SpriteText attriAndLevelVal = (SpriteText)item.transform.Find ("AttriAndLevel").GetComponent ("SpriteText");
					
					SpriteText UnLockDescription = (SpriteText)item.transform.Find ("UnLockDescription").GetComponent ("SpriteText");
					
					
					// Attack and health come from the current entry, with -1 when the entry lacks
					// them.
					attack = currentPart.HasAttribute ("attack") ? int.Parse (currentPart.GetAttributeValue ("attack")) : -1;
					blood = currentPart.HasAttribute ("health") ? int.Parse (currentPart.GetAttributeValue ("health")) : -1;
					
					// The price comes from the current entry's "upgradePrice", so each entry holds
					// the cost of leaving that level. It is shown on the buy button and stored
					// below as both nextLevelPrice and price.
					upGradeCoin = int.Parse (currentPart.GetAttributeValue ("upgradePrice"));
					
					upGradeCoinText.Text = upGradeCoin.ToString ();
					
					UIButton menuIcon = (UIButton)item.transform.Find ("Icon").GetComponent ("UIButton");
					
					menuIcon.SetTexture (Resources.Load<Texture2D> ("Images/" + sso.GetAttributeValue ("icon")));
					
					if (sso.HasAttribute ("UnlockLevel")) {
						int unlockLevel = int.Parse (sso.GetAttributeValue ("UnlockLevel"));
						
						if (userProfile.getGameLevel () >= unlockLevel) {
							SpriteText content = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("Attribute").Find ("AttriVal").GetComponent ("SpriteText");
						
							// Once unlocked, the item shows attack first, then health, and falls
							// back to the entry's maxMinerals with its own icon when neither
							// exists.
							if (attack > -1 || blood > -1) {
								if (attack > -1) {
									content.Text = attack.ToString ();
									attriIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Common/attackIcon");
								} else {
									if (blood > -1) {
										content.Text = blood.ToString ();
										attriIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Common/Blood");
									}
								}
							} else if (currentPart.HasAttribute ("maxMinerals")) {
								content.Text = currentPart.GetAttributeValue ("maxMinerals");
								attriIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Images/maxMinerals");
							}
						} else {
							UnLockDescription.Text = "准备中，" + unlockLevel + "关登场，敬请期待哦~";
							SetToVisible (new List<MonoBehaviour> () { upgradeBtn, UnLockDescription });
							SetToInvisible (new List<MonoBehaviour> () { buyBtn, upGradeBtn, attriAndLevelVal });
							menuIcon.gameObject.renderer.material.SetColor ("_TintColor", gray);
						}
					}
					
					partTable = new Hashtable ();
					partTable.Add ("type", "Forest");
					partTable.Add ("objName", node);
					partTable.Add ("index", mark);
					partTable.Add ("key", sso.GetAttributeValue ("key"));
					partTable.Add ("currentLevel", currentLevel);
					partTable.Add ("nextLevelPrice", upGradeCoin);
					partTable.Add ("attack", attack);
					partTable.Add ("health", blood);
					partTable.Add ("nextLevel", nextLevel);
					partTable.Add ("attriAndLevel", attriAndLevelVal);
					
					
					// Mineral caps stay strings and default to "0". ShowUpGradePanel parses
					// currentMaxMinerals and requires it to be above 0 when neither attack nor
					// health is present.
					String currentMaxMinerals = "0";
					String nextMaxMinerals = "0";
					
					if (currentPart.HasAttribute ("maxMinerals")) {
						currentMaxMinerals = currentPart.GetAttributeValue ("maxMinerals");
					}
					partTable.Add ("currentMaxMinerals", currentMaxMinerals);
					
					
					
					if (nextPart != null && nextPart.HasAttribute ("maxMinerals")) {
						nextMaxMinerals = nextPart.GetAttributeValue ("maxMinerals");
					}
					partTable.Add ("nextMaxMinerals", nextMaxMinerals);
					
					
					
					// nextAttack and nextHealth are added only when the next entry was found as an
					// FD_ObjectLevelDefinition.
					if (nextPart != null) {
						int nextAttack = nextPart.HasAttribute ("attack") ? int.Parse (nextPart.GetAttributeValue ("attack")) : -1;
						int nextHealth = nextPart.HasAttribute ("health") ? int.Parse (nextPart.GetAttributeValue ("health")) : -1;
						
						partTable.Add ("nextAttack", nextAttack);
						partTable.Add ("nextHealth", nextHealth);
					}
					
					
					
					partTable.Add ("unlockLevel", sso.GetAttributeValue ("UnlockLevel"));
					// Unlike the formula branch, buying costs the same as upgrading: the current
					// entry's upgradePrice.
					partTable.Add ("price", upGradeCoin);
					
					
					
					if (userProfile.getLangCode () == "zh-Hans" || userProfile.getLangCode () == "zh-Hant" || userProfile.getLangCode () == "ja" || userProfile.getLangCode () == "ko") {
						partTable.Add ("name", sso.GetAttributeValue (userProfile.getLangCode () + "_UnitName"));
						partTable.Add ("description", sso.GetAttributeValue (userProfile.getLangCode () + "_Description"));
					} else {
						partTable.Add ("name", sso.GetAttributeValue ("UnitName"));
						partTable.Add ("description", sso.GetAttributeValue ("Description"));
					}
					
					
					partTable.Add ("icon", sso.GetAttributeValue ("icon"));
					
					buyBtn.Data = partTable;
					upGradeBtn.Data = partTable;
					
					
					
					if (currentLevel == nextLevel || name == "06NewSpecialAttackSlot" || name == "05LittleTreePlants") {
						SetToInvisible (new List<MonoBehaviour> () { buyBtn, upGradeBtn });
					}
					if (node.Equals ("06NewSpecialAttackSlot")) {
						SpriteText attriOnly = (SpriteText)item.transform.Find ("AttriAndLevel").Find ("Attribute").GetComponent ("SpriteText");
						SetToInvisible (new List<MonoBehaviour> () { attriOnly });
						buyBtn.SetValueChangedDelegate (ShowBuyPanel);
						upGradeBtn.SetValueChangedDelegate (ShowUpGradePanel2);
					} else {
						buyBtn.SetValueChangedDelegate (ShowBuyPanel);
						upGradeBtn.SetValueChangedDelegate (ShowUpGradePanel);
					}
				}
			}
			// mark advances for every node, including those skipped by the guards, so "index"
			// stays aligned with the item's position in items.
			mark++;
		}
	}
	
	/// <summary>
	/// Handles the buy button. It does not open a panel: it charges the price from the button's
	/// table and saves the new level. For example, price 300 with 500 coins saves 200 coins.
	/// </summary>
	private void ShowBuyPanel (IUIObject obj)
	{
		Hashtable param = (Hashtable)(((IEZDragDrop)obj).Data);
		
		int price = int.Parse (param ["price"].ToString ());
		int userCoin = CommonMethods.UserGold.GetCoin ();
		bool canAfford = price <= userCoin;
		if (canAfford) {
			CommonMethods.UserGold.SaveCoin (userCoin - price);
			// Buying "Forrest5_lvl" starts the item at level 2. Every other purchase starts at
			// level 1.
			if (param ["key"].ToString ().Trim () == "Forrest5_lvl") {
				PlayerPrefs.SetInt (param ["key"].ToString (), 2);
			} else {
				PlayerPrefs.SetInt (param ["key"].ToString (), 1);
			}
			ownerCoin.Text = CommonMethods.UserGold.GetCoin ().ToString ();
		
			// Buying this key clears the saved data for slot 3 and raises the total special attack
			// slot count to 4.
			if (param ["key"].ToString ().Trim () == "Forrest6_lvl") {
				PlayerPrefs.SetString ("sp_slot" + 3 + "_mark", "");
				PlayerPrefs.SetString ("sp_slot" + 3 + "_id", "");
				PlayerPrefs.SetString ("sp_slot" + 3 + "_cooldown", "");
				userProfile.setTotalSpAttackSlot (4);
			}
		}
		// A confirmation message follows a purchase. Its callback hides the upgrade popup, and for
		// "Forrest5_lvl" it starts the magic 2 tips coroutine.
		if (canAfford) {    
			LoadResourceController.ShowBuySuccessMessage ((p) => {
				UpgradeSuccess.HideUpgrade ();
				if (param ["key"].ToString ().Trim () == "Forrest5_lvl") {
					StartCoroutine (ShowMagic2Tips ());
				}
			}, null, false);
		} else {
			LoadResourceController.ShowShortOfCoins (null);
		}
		// The list is rebuilt whether or not the purchase succeeded, which reassigns every
		// button's table and shows the saved levels.
		BuildForestList ();
	}
	
	/// <summary>
	/// Turns on the global mask for 0.8 s before opening the magic 2 window, then turns it off. It
	/// must be started with StartCoroutine on an active object.
	/// </summary>
	public IEnumerator ShowMagic2Tips ()
	{
		CutControl.instance.globalMask.SetActive (true);
		yield return new WaitForSeconds (0.8f);
		//自动弹出魔法2的个数增加窗口
		LoadResourceController.ShowMagic2Text ();
		CutControl.instance.globalMask.SetActive (false);
	}
	
	/// <summary>
	/// Same sequence as ShowMagic2Tips, but for the magic 3 window. It is started after
	/// "Forrest5_lvl" is upgraded.
	/// </summary>
	public IEnumerator ShowMagic3Tips ()
	{
		CutControl.instance.globalMask.SetActive (true);
		yield return new WaitForSeconds (0.8f);
		//自动弹出魔法3的个数增加窗口
		LoadResourceController.ShowMagic3Text ();
		CutControl.instance.globalMask.SetActive (false);
	}
	
	/// <summary>
	/// Fills the shared upgrade panel from the clicked item's table and opens it with a scale and
	/// fade animation.
	/// </summary>
	private void ShowUpGradePanel (IUIObject obj)
	{
		AudioManager.Instance.Play (Resources.Load ("Music/sound_pub_2") as AudioClip);
		Hashtable param = (Hashtable)(((IEZDragDrop)obj).Data);
		
		upGradeIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Images/" + param ["icon"]);
		
		upGradeCurrentLevel.Text = param ["currentLevel"].ToString ();
		
		// The next level shown is currentLevel + 1, computed here, not the table's capped
		// "nextLevel".
		upGradeNextLevel.Text = (int.Parse (param ["currentLevel"].ToString ()) + 1) + "";
		
		// The current value shown is attack, unless attack is negative, in which case health is
		// shown.
		upGradeCurrentAttri.Text = int.Parse (param ["attack"].ToString ()) < 0 ? param ["health"].ToString () : param ["attack"].ToString ();
		
		int nextAttack = int.Parse (param ["nextAttack"].ToString ());
		int nextHealth = int.Parse (param ["nextHealth"].ToString ());
		// The next value prefers attack, then health, then the mineral caps. If currentMaxMinerals
		// is not above 0, an exception is thrown before the panel is activated.
		if (nextAttack > -1) {
			upGradeNextAttri.Text = nextAttack.ToString ();
			upGradeAttriIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Images/attackIcon");
		} else if (nextHealth > -1) {
			upGradeNextAttri.Text = nextHealth.ToString ();
			upGradeAttriIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Images/blood");
		} else {
		
			int currentMaxMinerals = int.Parse (param ["currentMaxMinerals"].ToString ());
			
			if (currentMaxMinerals > 0) {
				upGradeCurrentAttri.Text = param ["currentMaxMinerals"].ToString ();
				upGradeNextAttri.Text = param ["nextMaxMinerals"].ToString ();
				upGradeAttriIcon.renderer.material.mainTexture = Resources.Load<Texture2D> ("Images/MaxMinerals");
			} else {
				throw new Exception ("升级异常！-配置文件有误。");
			}
		}
	
		upGradeCoinVal.Text = param ["nextLevelPrice"].ToString ();
		// globalMask2 stays on during the opening animation and is turned off only in its
		// completion callback.
		CutControl.instance.globalMask2.SetActive (true);
		UpGradeSubPanel.gameObject.SetActive (true);
		
		// Alpha is reset to 0 with the colour kept, then faded to 1 over 0.8 s.
		blackBackground.renderer.material.color
			= new Color (blackBackground.renderer.material.color.r, blackBackground.renderer.material.color.g, blackBackground.renderer.material.color.b, 0);
		AnimationController.instance.ChangeAlpha (blackBackground, 1f, 0.8f, 0, null, iTween.EaseType.linear, true);
		// Runs a 0.6 s scale animation on the panel. Only when it completes are the panel's
		// upgrade button and its "TxtIcon" child cleared and rebound to OnUpGradeBtnClick with
		// this item's table, so they always carry the item that was last opened.
		AnimationController.instance.DoScale (UpGradeSubPanel.gameObject, new Vector3 (0.2f, 0.2f, UpGradeSubPanel.transform.localScale.z), 0.6f, 0f, () => { 
			UIButton buyBtn = (UIButton)upGradeBtn.transform.FindChild ("TxtIcon").GetComponent (typeof(UIButton));
			
			upGradeBtn.Clear ();
			buyBtn.Clear ();
		
			upGradeBtn.SetValueChangedDelegate (OnUpGradeBtnClick);
			buyBtn.SetValueChangedDelegate (OnUpGradeBtnClick);
			buyBtn.Data = param;
			upGradeBtn.Data = param;
			CutControl.instance.globalMask2.SetActive (false);
		}, iTween.EaseType.easeOutBackBig, true);
	}
	
	/// <summary>
	/// Performs the upgrade with the table from the panel buttons, or from the item button when
	/// called through ShowUpGradePanel2. It charges nextLevelPrice and saves nextLevel under the
	/// item's key.
	/// </summary>
	private void OnUpGradeBtnClick (IUIObject obj)
	{
		Hashtable param = (Hashtable)(((IEZDragDrop)obj).Data);
    
		int price = int.Parse (param ["nextLevelPrice"].ToString ());
		int userCoin = CommonMethods.UserGold.GetCoin ();
		bool canAfford = price <= userCoin;
		if (canAfford) {
			CommonMethods.UserGold.SaveCoin (userCoin - price);
			// For example, an item at level 2 with nextLevel 3 has 3 written under its key.
			PlayerPrefs.SetInt (param ["key"].ToString (), int.Parse (param ["nextLevel"].ToString ()));
			ownerCoin.Text = CommonMethods.UserGold.GetCoin ().ToString ();
		}
		if (canAfford) {
			// The success callback closes the panel through OnCancleBtnClick and hides the popup.
			// For "Forrest5_lvl" it also starts the magic 3 tips coroutine.
			LoadResourceController.ShowUpGradeSuccessMessage ((p) => {
				OnCancleBtnClick (null);
				UpgradeSuccess.HideUpgrade ();
				if (param ["key"].ToString ().Trim () == "Forrest5_lvl") {
					StartCoroutine (ShowMagic3Tips ());
				}
			}, null, false);

			
			//播放[升级]的音效
			string roleId = "1000000"; //个人的候选角色
			// The stored value is a ';'-separated list of audio ids. Random.Range with ints
			// excludes the upper bound, so "12;15;20" picks index 0, 1 or 2. Each part must parse
			// as an int.
			string strIds = UserFile.Instance.ReadString (roleId, "UpgradeAudioId", UserFile.Instance.m_hasRoleDicContent);
			string[] strIdArr = strIds.Split (';');
			int index = UnityEngine.Random.Range (0, strIdArr.Length);    //随机产生播放的音效
			int audioId = int.Parse (strIdArr [index]);
            
			music.Play (audioId, false, 1f);
		} else {
			// If coins are short, the panel is hidden at once, without the closing animation.
			LoadResourceController.ShowShortOfCoins (null);
			UpGradeSubPanel.gameObject.SetActive (false);
		}
		// Rebuilds the list on success and on failure, so the items show the new level and cost.
		BuildForestList ();
	}
	
	/// <summary>
	/// Hides the panel at once, with no animation, mask or background fade.
	/// </summary>
	private void CloseUpGradePanel (IUIObject obj)
	{
		UpGradeSubPanel.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Hides widgets by moving their local z to 1000 while keeping x and y. The objects stay
	/// active, and SetToVisible restores them.
	/// </summary>
	private void SetToInvisible (List<MonoBehaviour> list)
	{
		if (list != null) {
			foreach (MonoBehaviour item in list) {
				item.transform.localPosition = new Vector3 (item.transform.localPosition.x, item.transform.localPosition.y, 1000);
			}
		}
	}
	
	/// <summary>
	/// Counterpart of SetToInvisible. It sets local z to -10, the shown depth used for every
	/// visible widget here.
	/// </summary>
	private void SetToVisible (IList<MonoBehaviour> list)
	{
		if (list != null) {
			foreach (MonoBehaviour item in list) {
				item.transform.localPosition = new Vector3 (item.transform.localPosition.x, item.transform.localPosition.y, -10);
			}
		}
	}
	
	/// <summary>
	/// 特殊攻击槽升级
	/// </summary>
	private void ShowUpGradePanel2 (IUIObject obj)
	{
		// Plays the click sound, then upgrades straight away with the item button's table. The
		// success callback still runs OnCancleBtnClick's closing animation.
		AudioManager.Instance.Play (Resources.Load ("Music/sound_pub_2") as AudioClip);
		OnUpGradeBtnClick (obj);
	}
	
	/// <summary>
	/// 获取对应等级下的属性 
	/// 如果计算结果为0，则返回-1
	/// </summary>
	public static int GetAttri (int level, int baseAttr, int correctAttr)
	{
		// Linear growth from level 1. Base 100 with increment 20 gives 120 at level 2 and 80 at
		// level 0. A zero result becomes -1 so callers treat it as "no attribute", while negative
		// results pass through.
		int value = baseAttr + correctAttr * (level - 1);
		return value == 0 ? -1 : value;
	}
	
	/// <summary>
	/// 获取对应等级下的升级所需费用
	/// 如果计算结果为0，则返回-1
	/// </summary>
	public static int GetUpGradeCoin (int level, int baseAttr, int correctAttr)
	{
		// Uses the same linear formula as GetAttri, applied to cost: base 100, increment 50 and
		// level 3 give 200. Zero becomes -1.
		int value = baseAttr + correctAttr * (level - 1);
		return value == 0 ? -1 : value;
	}
	
	/// <summary>
	/// 获取熊猫的血量
	/// </summary>
	public static int GetPandaBlood (string gameObjName)
	{
		// Reads the saved level of the "01Trees" definition from the configuration on the named
		// object and raises levels below 1 to 1. Base 500 with increment 50 gives 600 at level 3.
		// Unlike GetAttri, a result of 0 or less throws instead of returning -1.
		int level;
		int blood = 0;
		FD_ForrestConfiguration forrestConfiguration = GameObject.Find (gameObjName).GetComponent<FD_ForrestConfiguration> ();
		StarStrike_ObjectDefinition pandaDef = forrestConfiguration.GetDefinition ("01Trees");
		level = PlayerPrefs.GetInt (pandaDef.GetAttributeValue ("key"));
		if (level < 1) {
			level = 1;
		}
		
		int baseBlood = int.Parse (pandaDef.GetAttributeValue ("baseBlood"));
		int correctBlood = int.Parse (pandaDef.GetAttributeValue ("correctBlood"));
		blood = baseBlood + correctBlood * (level - 1);
		if (blood <= 0) {
			throw new Exception ("熊猫血量不能小于等于0！");
		}
		return blood;
	}

    private void OnLeftBtnClick (IUIObject obj)
    {
        // The click sound plays on every press, but the items move only from page 2.
        AudioManager.Instance.Play (Resources.Load ("Music/sound_pub_2") as AudioClip);

        if (current.Text == "2") {
            AnimationController.RemoveItween (items);
            // The stagger is reversed: item 4 starts after 0.105 s and item 0 after 0.505 s, all
            // returning to their rest positions.
            AnimationController.instance.DoTranslateTo (items [0], items0Pos, time, delay + 0.5f, null, type, true);
            AnimationController.instance.DoTranslateTo (items [1], items1Pos, time, delay + 0.4f, null, type, true);
            AnimationController.instance.DoTranslateTo (items [2], items2Pos, time, delay + 0.3f, null, type, true);
            AnimationController.instance.DoTranslateTo (items [3], items3Pos, time, delay + 0.2f, null, type, true);
            AnimationController.instance.DoTranslateTo (items [4], items4Pos, time, delay + 0.1f, null, type, true);

            // Unlock texts 0 to 2 are animated again for page 1, with delays of 0.3 to 0.5 s.
            ScaleTransparentController.DoScaleTransparent (UnlockTexts [0], 0.3f, vector, unlockTextsScale);
            ScaleTransparentController.DoScaleTransparent (UnlockTexts [1], 0.4f, vector, unlockTextsScale);
            ScaleTransparentController.DoScaleTransparent (UnlockTexts [2], 0.5f, vector, unlockTextsScale);
			current.Text = "1";
		
			AudioManager.Instance.Play (Resources.Load ("Music/sound_pub_6") as AudioClip);
		}
	}

    private void OnRightBtnClick (IUIObject obj)
    {
        AudioManager.Instance.Play (Resources.Load ("Music/sound_pub_2") as AudioClip);
        
        // From page 1, every item shifts by -gap. Item 3 then ends at items0Pos and item 4 at
        // items1Pos, because Awake placed them gap beyond those positions.
        if (current.Text == "1") {
			AnimationController.RemoveItween (items);
			AnimationController.instance.DoTranslateTo (items [0], items0Pos - new Vector3 (gap, 0, 0), time, delay, null, type, true);
			AnimationController.instance.DoTranslateTo (items [1], items1Pos - new Vector3 (gap, 0, 0), time, delay + 0.1f, null, type, true);
			AnimationController.instance.DoTranslateTo (items [2], items2Pos - new Vector3 (gap, 0, 0), time, delay + 0.2f, null, type, true);
			AnimationController.instance.DoTranslateTo (items [3], items3Pos - new Vector3 (gap, 0, 0), time, delay + 0.3f, null, type, true);
			AnimationController.instance.DoTranslateTo (items [4], items4Pos - new Vector3 (gap, 0, 0), time, delay + 0.4f, null, type, true);
       
			// Only unlock texts 3 and 4 are animated for page 2.
			ScaleTransparentController.DoScaleTransparent (UnlockTexts [3], 0.3f, vector, unlockTextsScale);
			ScaleTransparentController.DoScaleTransparent (UnlockTexts [4], 0.4f, vector, unlockTextsScale);
			
			current.Text = "2";
			AudioManager.Instance.Play (Resources.Load ("Music/sound_pub_6") as AudioClip);
		}
	}
	
	/// <summary>
	/// The argument is ignored, so the method can be called with null, as the upgrade success
	/// callback does.
	/// </summary>
	public void OnCancleBtnClick (IUIObject obj)
    {
		AudioManager.Instance.Play (Resources.Load ("Music/sound_pub_10") as AudioClip);
		CutControl.instance.globalMask2.SetActive (true);
		// The panel's scale is saved before it shrinks and restored after deactivation, so the
		// next opening animation starts from the normal scale.
		Vector3 tempVec = UpGradeSubPanel.transform.localScale;
		
		AnimationController.instance.DoScaleTo (UpGradeSubPanel.gameObject, new Vector3 (0.2f, 0.2f, UpGradeSubPanel.transform.localScale.z), 0.6f, 0f, () => {
			UpGradeSubPanel.gameObject.SetActive (false);
			UpGradeSubPanel.transform.localScale = tempVec;
			CutControl.instance.globalMask2.SetActive (false);
		}, iTween.EaseType.easeInBackBig, true);
		
		// Runs alongside the scale tween, fading the background to 0 alpha over the same 0.6 s.
		AnimationController.instance.ChangeAlpha (blackBackground, 0f, 0.6f, 0, null, iTween.EaseType.linear, true);
		
	}
}
