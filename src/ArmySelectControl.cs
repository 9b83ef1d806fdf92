/*
 * Drives a nine-page character selection screen and the team built from it. BuildArmyList creates
 * one page per entry of m_ArmyIDArr. A page is unlocked when the profile's game level reaches the
 * character's "UnLock" value and is a locked "NoShow" page otherwise; each unlocked page's join
 * buttons are wired to AddArmy. The team is an ArrayList of string dictionaries (id, price,
 * cooldown, mark) read from and saved back to UserProfileManager, where an empty id marks a free
 * slot and mark is the character's page index. AddArmy fills the first free slot and RemoveArmy
 * blanks one, each restyling both the slot icon and the page buttons, while Left and Right page
 * through with slide tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmySelectControl : MonoBehaviour
{
	/// <summary>
	/// Page order of the characters. An index here is the "mark" stored in team records and also
	/// indexes m_ObjArmy, Lock, PageTexture, ArmyTexture, ArmySelectTexture and ArmyName.
	/// </summary>
	private static string[] m_ArmyIDArr = {"1000009", "1000003", "1000008", "1000006", "1000005", "1000010", "1000004", "1000007", "1000011"}; //出现顺序为依次
	/// <summary>
	/// Skill IDs parallel to m_ArmyIDArr by index, read by BuildArmyList for each page's skill name
	/// and description.
	/// </summary>
	private static string[] m_ArmySkillIDArr = {"91007002", "91001002", "91006002", "91004002", "91003002", "91008002", "91002002", "91005002", "91009002"};
	/// <summary>
	/// Set in Start to the most recently started instance.
	/// </summary>
	public static ArmySelectControl ins;
	public Shader shaderType;
	public Shader beforeShaderType;
	public GameObject bzPrefab;
	public GameObject m_objArmySelectedButton;
	public GameObject m_objArmyNoShow;
	public GameObject m_objRoot;
	/// <summary>
	/// Team slots as Dictionary&lt;string, string&gt; records. CheckArmyInList and BuildArmyList
	/// reload it from the profile manager, so edits only last once setSelectedArmy has saved them.
	/// </summary>
	private ArrayList m_arrSelectedArmyArray;
	private UserProfileManager m_UserProfileManager;
	/// <summary>
	/// Slot visuals indexed by team slot, alongside m_HideX. Each needs a "back/icon" child, and
	/// both arrays must be at least as long as the team list.
	/// </summary>
	public GameObject[] m_ObjSelectArmyArrPrefab;
	/// <summary>
	/// Static, so the page index outlives this object. ButtonControl keeps it within 0 to 8 and
	/// HideAndReturn resets it to 0.
	/// </summary>
	public static int m_nCurrenIndex = 0; //当前显示的是那只梅子
	public Texture2D[] StepTexture;
	public Texture2D[] ArmyTexture;
	public Texture2D[] ArmySelectTexture;
	public Texture2D[] TeamTexture;
	public Texture2D[] FrameTexture;
	public UIButton LeftButton;
	public UIButton RightButton;
	public PreparationControl Delegate;
	public UIButton[] m_HideX;
	/// <summary>
	/// Static, one flag per page. BuildArmyList sets it true for an unlocked character and false
	/// for a locked one, and ButtonControl plays the unlock voice only when it is false.
	/// </summary>
	public static bool[] Lock = new bool[9]; //锁梅子判定
	public Texture2D[] ArmyName;
	public Texture2D[] PageTexture;
	/// <summary>
	/// Slide duration for every tween; ShowArmy's fixed 0.6 second delay for the incoming page
	/// equals it.
	/// </summary>
	private float time = 0.6f;
	private iTween.EaseType type = iTween.EaseType.easeOutBackMiddle;
	/// <summary>
	/// Scale target handed to DoScaleTransparent for the pulsing button on locked pages.
	/// </summary>
	private Vector2 vector = new Vector2(0.7f, 0.7f);
	/// <summary>
	/// One page object per character, null until BuildArmyList runs. Locked pages carry "NoShow" in
	/// their name, which BuildArmyList, UpdateNum and DoTransformFrom test.
	/// </summary>
	private GameObject[] m_ObjArmy = new GameObject[9];
	public bool isAdd = true;
	/// <summary>
	/// Static delay before slides, passed to ShowArmy by Start, OnEnable and ButtonControl.
	/// </summary>
	public static float delay = 0f;
	/// <summary>
	/// False until the first AddArmy call, so only that call skips the click sound; it may be the
	/// automatic join from BuildArmyList.
	/// </summary>
	private bool isTeam; //进军团效果判定
	private MusicPlayer music;

	void Start ()
	{
		ins=this;
		music = GameObject.Find ("Audio").GetComponent<MusicPlayer> ();
		// Removes the "Army"+id key that AddArmy sets and BuildArmyList checks, so character
		// 1000004 can be auto-joined again on every Start when the game level equals its unlock
		// level.
		PlayerPrefs.DeleteKey ("Army1000004");
		//注册显示显示准备界面的回调
		Delegate.showPreparation += HideAndReturn;
		m_UserProfileManager = GameObject.Find ("UserProfile").GetComponent<UserProfileManager>();
		m_arrSelectedArmyArray = m_UserProfileManager.getSelectedArmy();
		ShowPreviousArmySelection();
		// Must run before the ShowArmy call below, which needs the pages this creates.
		BuildArmyList();
		LeftButton.SetValueChangedDelegate(ButtonControl);
		RightButton.SetValueChangedDelegate(ButtonControl);

		// Resting positions are read from the two templates, not from clones. They must be cached
		// before ShowArmy because DoTransformFrom slides pages to them.
		lockedImagePos = m_objArmyNoShow.transform.Find ("Image").transform.localPosition;
		unlockedImagePos = m_objArmySelectedButton.transform.Find ("Image").transform.localPosition;
		lockedDescPos = m_objArmyNoShow.transform.Find ("Desc").transform.localPosition;
		unlockedDescPos = m_objArmySelectedButton.transform.Find ("Desc").transform.localPosition;
		ShowArmy(-1, m_nCurrenIndex, delay); //显示当前梅子
	}

	//软妹进军团效果时长相关
	private Vector3 lockedImagePos,unlockedImagePos,lockedDescPos,unlockedDescPos;
	private Transform iconBtn; //开始图标对象
	private bool isNewMeiZi = false; //是否为新加入的梅子
	private Material mat; //存储图标对象的Shader
	/// <summary>
	/// Redraws the team slots from the saved list. A filled slot gets icon texture
	/// ArmyTexture[mark] and a visible remove button whose Data is the slot record; an empty one
	/// hides both. When "BattleType" is set it also rebuilds the pages first.
	/// </summary>
	public void ShowPreviousArmySelection()
	{
		m_UserProfileManager = GameObject.Find ("UserProfile").GetComponent<UserProfileManager>();
		if(PlayerPrefs.HasKey("BattleType")){
			BuildArmyList();
		}
		m_arrSelectedArmyArray = m_UserProfileManager.getSelectedArmy();
		for(int i = 0; i < m_arrSelectedArmyArray.Count; i++)
		{
			Dictionary<string, string> temp = (Dictionary<string, string>)m_arrSelectedArmyArray[i];
			Transform icon = m_ObjSelectArmyArrPrefab[i].transform.Find("back/icon");
			UIButton hide = m_HideX[i];
			// A null id fails the second test and is treated as an empty slot.
			if(temp["id"] != string.Empty && temp["id"] != null)
			{
				// mark must parse as an integer within ArmyTexture's range.
				int mark = int.Parse(temp["mark"]);
				icon.renderer.material.mainTexture = ArmyTexture[mark];
				icon.gameObject.SetActive(true);
				hide.Data = temp;
				hide.SetValueChangedDelegate(RemoveArmy);
				hide.gameObject.SetActive(true);
			}
			else
			{
				icon.gameObject.SetActive(false);
				hide.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Removes the clicked button's record from the team unless it is the last member. On a match
	/// it hides the slot's remove button and starts the icon effect. It also gives that character's
	/// page buttons the not-joined look with AddArmy attached, and plays the removal voice.
	/// </summary>
	private void RemoveArmy(IUIObject obj)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_7") as AudioClip);
		Dictionary<string, string> temp = (Dictionary<string, string>)(((IEZDragDrop) obj).Data);
		for(int i = 0; i < m_arrSelectedArmyArray.Count; i++)
		{
			// Filled slots are counted before any id is matched, so with one member left the call
			// returns without saving, whichever record was clicked.
			int cnt = 0;
			for(int j = 0; j < m_arrSelectedArmyArray.Count; j++)
			{
				string id = ((Dictionary<string, string>)m_arrSelectedArmyArray[j])["id"];
				if(id != string.Empty)
				{
					cnt ++;
				}
			}
			if(cnt <= 1)
			{
				LoadResourceController.ShowAtLeastNeedAMeiZiText();
				return;
			}
			if(temp["id"] == ((Dictionary<string, string>)m_arrSelectedArmyArray[i])["id"])
			{
				Debug.Log("Obj.Id="+temp["id"]);
				Transform icon = m_ObjSelectArmyArrPrefab[i].transform.Find("back/icon");
				UIButton hide = m_HideX[i];
				isAdd = false;
				// The icon gets the effect shader and a bzPrefab child; iconBtn is kept so SetFal
				// can hide the icon afterwards.
				icon.renderer.material.shader = shaderType;
				MakePrefab(icon);
				iconBtn = icon;
				hide.gameObject.SetActive(false);
				hide.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				string mark = temp["mark"];
				Debug.Log("mark="+temp["mark"]);
				GameObject teamButton = m_ObjArmy[int.Parse(mark)].transform.Find("Desc").Find("button").gameObject;
				UIButton btn = teamButton.transform.Find("GameObject").GetComponent<UIButton>();
				UIButton btn2 = m_ObjArmy[int.Parse(mark)].transform.Find("Desc").Find("ArmyFrame").GetComponent<UIButton>();
				// Team textures 2 and 3 with frame 1 are the same not-joined look BuildArmyList
				// gives pages outside the team.
				teamButton.GetComponent<UIButton>().SetTexture(TeamTexture[2]);
				btn.SetTexture(TeamTexture[3]);
				btn2.SetTexture(FrameTexture[1]);
				teamButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				btn.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				teamButton.GetComponent<UIButton>().SetValueChangedDelegate(AddArmy);
				btn.SetValueChangedDelegate(AddArmy);

				//移除音效判定
				string RoleId = temp["id"];
				// RemoveTeamAudioId must parse as an integer.
				int AudioId = int.Parse(UserFile.Instance.ReadString(RoleId, "RemoveTeamAudioId", UserFile.Instance.m_hasRoleDicContent));
				music.Play(AudioId);

				// temp is blanked in place and stored back into slot i, so its values are copied
				// first. The copy becomes the Data of the remove and join buttons, giving a later
				// AddArmy the full record.
				Dictionary<string, string> copy = new Dictionary<string, string> ();
				copy["id"]=temp["id"];
				copy["price"]=temp["price"];
				copy["cooldown"]=temp["cooldown"];
				copy["mark"]=temp["mark"];

				temp["id"] = string.Empty;
				temp["price"] = string.Empty;
				temp["cooldown"] = string.Empty;
				temp["mark"] = string.Empty;
				m_arrSelectedArmyArray[i] = temp;

				((IEZDragDrop)obj).Data = copy;
				((IEZDragDrop)teamButton.GetComponent<UIButton> ()).Data=copy;
				((IEZDragDrop)btn).Data = copy;

				break;
			}
		}
		// Runs even when no slot matched, but not after the one-member return.
		m_UserProfileManager.setSelectedArmy(m_arrSelectedArmyArray);
	}

	//动画过后set隐藏
	public void SetFal(){
		// Requires iconBtn, which only RemoveArmy sets.
		iconBtn.gameObject.SetActive (false);
	}

	/// <summary>
	/// Called through Delegate.showPreparation. It hides the shown page and sets the page-number
	/// image for the index being left. It then resets the index to 0 so OnEnable shows the first
	/// page next time.
	/// </summary>
	public void HideAndReturn()
	{
		if(m_ObjArmy[m_nCurrenIndex] != null)
		{
			m_ObjArmy[m_nCurrenIndex].SetActive(false);
		}
		//放回current图片
		GameObject current = m_objRoot.transform.Find("StaticUI").Find("num").Find("current").gameObject;
		current.GetComponent<UIButton>().SetTexture(PageTexture[m_nCurrenIndex]);
		m_nCurrenIndex = 0;
		if(m_ObjArmy[0] != null)
		{
			m_ObjArmy[0].SetActive(false);
		}
	}
	
	/// <summary>
	/// Creates or refreshes all nine pages and leaves each inactive for ShowArmy to activate.
	/// Unlocked pages get texts from UserFile and join buttons whose Data is a fresh record; locked
	/// pages only show images and the unlock level. Ends by refreshing the stat readouts.
	/// </summary>
	private void BuildArmyList()
	{
		m_arrSelectedArmyArray = m_UserProfileManager.getSelectedArmy();
		int gameLevel = m_UserProfileManager.getGameLevel();
		for(int i = 0; i < m_ArmyIDArr.Length; i++)
		{
			// "UnLock" must parse as an integer; the character is unlocked once the game level is
			// at least this value.
			int UnLockLevel = int.Parse(UserFile.Instance.ReadString(m_ArmyIDArr[i], "UnLock", UserFile.Instance.m_hasRoleDicContent));
			//大于等于解锁等级 解锁
			if(gameLevel >= UnLockLevel)
			{
				// Pages are created once and then reused; a locked page is replaced once its
				// character unlocks. Later calls only refresh the buttons, the lock flags and the
				// auto-join.
				Lock[i] = true;
				if(m_ObjArmy[i] == null || m_ObjArmy[i].name.Contains("NoShow"))
				{//如果名称为null 载入Prefab
					// The locked page is destroyed before its unlocked replacement takes slot i.
					if(m_ObjArmy[i] != null) Destroy(m_ObjArmy[i]);
					//clone便签
					GameObject tempArmySelectedButton = Instantiate(m_objArmySelectedButton) as GameObject;
					tempArmySelectedButton.transform.parent = m_objRoot.transform;
					tempArmySelectedButton.transform.localScale = new Vector3(1f, 1f, 1f);
					// Every page sits at the same spot, so only the active one is visible.
					tempArmySelectedButton.transform.localPosition = new Vector3(-145.0433f, -73.78632f, -150.2269f);
					m_ObjArmy[i] = tempArmySelectedButton;
					tempArmySelectedButton.name = "armyprefab"+i;

					//用2d画布 不用3dtext
					UIButton armyImage = tempArmySelectedButton.transform.Find("Image").Find("ArmyImage").GetComponent<UIButton>();
					armyImage.SetTexture(ArmySelectTexture[i]);

					UIButton armyImageShade = tempArmySelectedButton.transform.Find("Image").Find("ArmyImageShade").GetComponent<UIButton>();
					armyImageShade.SetTexture(ArmySelectTexture[i]);

					GameObject nameObj = tempArmySelectedButton.transform.Find("Desc").Find("name").gameObject;
					nameObj.GetComponent<SpriteText>().Text = UserFile.Instance.ReadString(m_ArmyIDArr[i], "Name", UserFile.Instance.m_hasRoleDicContent);
					UIButton cvName = tempArmySelectedButton.transform.Find("Image").Find("CVName").GetComponent<UIButton>();
					string dub = UserFile.Instance.ReadString(m_ArmyIDArr[i], "Dub", UserFile.Instance.m_hasRoleDicContent);
					cvName.renderer.material.mainTexture = Resources.Load<Texture>("Images/"+dub);

					GameObject introduceObj = nameObj.transform.Find("jieshao").gameObject;
					introduceObj.GetComponent<TextMesh>().text = UserFile.Instance.ReadString(m_ArmyIDArr[i], "Introduce", UserFile.Instance.m_hasRoleDicContent);
					GameObject skillObj = tempArmySelectedButton.transform.Find("Desc").Find("skill").gameObject;
					GameObject skillNameObj = skillObj.transform.Find("skillname").gameObject;

					skillNameObj.GetComponent<SpriteText>().Text = UserFile.Instance.ReadString(m_ArmySkillIDArr[i], "SkillName", UserFile.Instance.m_hasSkillDicContent);
					// A five-character skill name stretches the Line2 decoration.
					if(UserFile.Instance.ReadString(m_ArmySkillIDArr[i], "SkillName", UserFile.Instance.m_hasSkillDicContent).Length == 5) //这个5需要的是字符串的长度 而不是占用格子的数量
					{
						tempArmySelectedButton.transform.Find("Desc").Find("Line2").transform.localScale= new Vector3(1.3f,1.16f,1f);
					}
					GameObject skillDescObj = skillObj.transform.Find("jieshao").gameObject;
					string skillDesc=UserFile.Instance.ReadString(m_ArmySkillIDArr[i], "Description", UserFile.Instance.m_hasSkillDicContent);
			
					// Breaks long descriptions after the fifteenth character. A 15-character text
					// gets the newline appended at its end, and a 16-character one gets it before
					// its last character.
					if(skillDesc.Length>14){
						skillDesc=skillDesc.Insert(15,"\n");
					}
					skillDescObj.GetComponent<TextMesh>().text = skillDesc;
				}
				m_ObjArmy[i].SetActive(false);
				//加入单兵作战梅子渲染判定
				if(gameLevel == UnLockLevel){
					IUIObject tempObj = new UIButton();
					if(m_arrSelectedArmyArray != null)
					{
						for(int j = 0; j < m_arrSelectedArmyArray.Count; j++)
						{
							Dictionary<string, string> temp = (Dictionary<string, string>)m_arrSelectedArmyArray[j];
							if(temp["id"] == string.Empty)
							{
								string bzMark = "Army"+m_ArmyIDArr[i];
								// A character already in the team is not added again.
								if(!PlayerPrefs.HasKey(bzMark) && !CheckArmyInList(new Dictionary<string, string>{{"id", m_ArmyIDArr[i]}})){
									string price = UserFile.Instance.ReadString(m_ArmyIDArr[i].ToString(), "Price", UserFile.Instance.m_hasRoleDicContent);
									Dictionary<string, string> temp1 = new Dictionary<string, string>();
									temp1.Add("id", m_ArmyIDArr[i].ToString());
									temp1.Add("price", price);
									temp1.Add("mark", i.ToString());
									temp1.Add("cooldown", UserFile.Instance.ReadString(m_ArmyIDArr[i].ToString(), "CoolDown", UserFile.Instance.m_hasRoleDicContent));
									// Makes AddArmy skip the join animation; AddArmy clears it
									// again.
									isNewMeiZi = true;
									tempObj.Data = temp1;
									AddArmy(tempObj);
								}
								break;
							}
						}
					}
				}
				
				// Fresh record for this page's buttons, rebuilt on every call, with mark set to
				// the page index i.
				string price1 = UserFile.Instance.ReadString(m_ArmyIDArr[i].ToString(), "Price", UserFile.Instance.m_hasRoleDicContent);
				Dictionary<string, string> temp2 = new Dictionary<string, string>();
				temp2.Add("id", m_ArmyIDArr[i].ToString());
				temp2.Add("price", price1);
				temp2.Add("mark", i.ToString());
				temp2.Add("cooldown", UserFile.Instance.ReadString(m_ArmyIDArr[i].ToString(), "CoolDown", UserFile.Instance.m_hasRoleDicContent));
				
				//name换成button
				GameObject teamButton = m_ObjArmy[i].transform.Find("Desc").Find("button").gameObject;
				
				//换成UIButton
				UIButton btn = teamButton.transform.Find("GameObject").GetComponent<UIButton>();

				//换成UIButton
				UIButton btn2 = m_ObjArmy[i].transform.Find("Desc").Find("ArmyFrame").GetComponent<UIButton>();
				
				teamButton.GetComponent<UIButton>().Data = temp2;
				btn.Data = temp2;
				// Both branches keep AddArmy attached, so clicking a page already in the team
				// reaches AddArmy's duplicate branch and only plays a sound.
				if(CheckArmyInList(temp2))
				{
					teamButton.GetComponent<UIButton>().SetTexture(TeamTexture[0]);
					teamButton.GetComponent<UIButton>().SetValueChangedDelegate(AddArmy);
					teamButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					btn.SetValueChangedDelegate(AddArmy);
					btn.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					btn.SetTexture(TeamTexture[1]);
					btn2.SetTexture(FrameTexture[0]);

				}
				else
				{
					teamButton.GetComponent<UIButton>().SetTexture(TeamTexture[2]);
					teamButton.GetComponent<UIButton>().SetValueChangedDelegate(AddArmy);
					teamButton.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					btn.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					btn.SetTexture(TeamTexture[3]);
					btn.SetValueChangedDelegate(AddArmy);
					btn2.SetTexture(FrameTexture[1]);
				}
			}
			else
			{
				Lock[i] = false;
				//clone便签
				if(m_ObjArmy[i] == null)
				{
					GameObject tempArmySelectedButton = Instantiate(m_objArmyNoShow) as GameObject;
					tempArmySelectedButton.transform.parent = m_objRoot.transform;
					tempArmySelectedButton.transform.localScale = new Vector3(1f, 1f, 1f);
					tempArmySelectedButton.transform.localPosition = new Vector3(-145.0433f, -73.78632f, -150.2269f);
					m_ObjArmy[i] = tempArmySelectedButton;
					tempArmySelectedButton.name = "NoShowarmyprefab"+i;

					//使用2d画面替代3dtext
					UIButton armyImage = tempArmySelectedButton.transform.Find("Image").Find("ArmyImage").GetComponent<UIButton>();
					armyImage.SetTexture(ArmySelectTexture[i]);

					UIButton armyImageShade = tempArmySelectedButton.transform.Find("Image").Find("ArmyImageShade").GetComponent<UIButton>();
					armyImageShade.SetTexture(ArmySelectTexture[i]);

					UIButton cvName = tempArmySelectedButton.transform.Find("Image").Find("CVName").GetComponent<UIButton>();
					string dub = UserFile.Instance.ReadString(m_ArmyIDArr[i], "Dub", UserFile.Instance.m_hasRoleDicContent);
					cvName.renderer.material.mainTexture = Resources.Load<Texture>("Images/"+dub);


					//修改为2d

					GameObject nameObj = tempArmySelectedButton.transform.Find("Desc").Find("name").gameObject;
					(nameObj.GetComponent<UIButton>()).SetTexture(ArmyName[i]);
					SpriteText unlockLevelText = tempArmySelectedButton.transform.Find("Desc").Find("Level").GetComponent<SpriteText>();
					unlockLevelText.text = UnLockLevel.ToString();
				}
				m_ObjArmy[i].SetActive(false);
			}
		}
		//软妹进阶数据
		UpdateNum ();
	}

	//进入缓动AudioPlayId
	public void PlayAudio(int theId){
		// Plays a random join voice for the role unless "BattleType" is set.
		if(!PlayerPrefs.HasKey("BattleType")){
			string roleId=theId.ToString(); //获取Roleid
			string str1=UserFile.Instance.ReadString(roleId, "AddTeam", UserFile.Instance.m_hasRoleDicContent); //读取数据表AudioID字段
			// AddTeam holds ';'-separated audio ids. Integer Random.Range excludes its upper
			// bound, so with three entries each is picked with equal chance.
			string[] arr=str1.Split(new char[]{';'});
			int i=Random.Range(0,arr.Length); //随机获取一个数
			int j=int.Parse(arr[i]);
			music.Play(j);
		}
	}

	/// <summary>
	/// Attaches a bzPrefab instance to the icon at a fixed local offset, used as the icon effect by
	/// both AddArmy and RemoveArmy.
	/// </summary>
	public void MakePrefab(Transform ico){
		GameObject bzObj=Instantiate(bzPrefab) as GameObject ;
		bzObj.transform.parent = ico.transform;
		bzObj.transform.localPosition=new Vector3(-0.13f,0.45f,5f);
	}

	public void ChangeShaderAdd(){
		// Restores the shader on the material stored by AddArmy's animated branch; mat is null
		// until that branch has run.
		mat.shader = beforeShaderType;
	}

	/// <summary>
	/// Adds the record held in the clicked object's Data to the first empty team slot, or plays a
	/// sound for a duplicate. The list is saved on every path.
	/// </summary>
	private void AddArmy(IUIObject obj)
	{
		Dictionary<string, string> temp = (Dictionary<string, string>)(((IEZDragDrop) obj).Data);
		bool placed = false;
		// This check also reloads m_arrSelectedArmyArray from the profile, so the slot search
		// below works on the saved list.
		if(!CheckArmyInList(temp))
		{
			//人加入队列音效
			if(isTeam==true){
				AudioManager.Instance.Play(Resources.Load("Music/sound_pub_7") as AudioClip);
			}
			isTeam = true;
			for(int i = 0; i < m_arrSelectedArmyArray.Count; i++)
			{
				Dictionary<string, string> tempDictionary = (Dictionary<string, string>)m_arrSelectedArmyArray[i];
				if(tempDictionary["id"] == string.Empty)
				{
					placed = true;
					Transform icon = m_ObjSelectArmyArrPrefab[i].transform.Find("back/icon");
					//换成UIButton对象
					UIButton hide = m_HideX[i];
					icon.gameObject.SetActive(true);
					hide.gameObject.SetActive(true);
					hide.Data = temp;
					hide.SetValueChangedDelegate(RemoveArmy);
					hide.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					string mark = temp["mark"];
					//修改的过场动画效果
					isAdd=true; //判定软妹加入完毕
					// The join animation is skipped for automatic joins and when "BattleType" is
					// set; the icon texture is set either way.
					icon.renderer.material.mainTexture = ArmyTexture[int.Parse(mark)];
					// mat keeps the icon material so ChangeShaderAdd can put beforeShaderType back
					// after the effect.
					if(!isNewMeiZi && !PlayerPrefs.HasKey("BattleType"))
					{
						mat = icon.renderer.material;
						icon.renderer.material.shader = shaderType;
						MakePrefab(icon);
					}
					isNewMeiZi=false;
					// Page mark gets the joined look: team textures 0 and 1 with frame 0.
					GameObject teamButton = m_ObjArmy[int.Parse(mark)].transform.Find("Desc").Find("button").gameObject;
					UIButton btn = teamButton.transform.Find("GameObject").GetComponent<UIButton>();
					UIButton btn2 = m_ObjArmy[int.Parse(mark)].transform.Find("Desc").Find("ArmyFrame").GetComponent<UIButton>();
					teamButton.GetComponent<UIButton>().SetTexture(TeamTexture[0]);
					btn.SetTexture(TeamTexture[1]);
					btn2.SetTexture(FrameTexture[0]);
					m_arrSelectedArmyArray[i] = temp;

					int audioId=int.Parse(temp["id"]); //role的Id
					PlayAudio(audioId);

					// This key stops BuildArmyList from auto-joining the character again.
					string IsHasKey="Army"+audioId;
					if(!PlayerPrefs.HasKey(IsHasKey)){
						PlayerPrefs.SetInt(IsHasKey,1);
					}
					break;
				}
			}
			// placed is false only if no empty slot was found, meaning the team is full.
			if(!placed)
			{
				AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
				AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
				string text = "你的软妹军团满员了,请移除一位软妹后再加入新成员.";
				OpenDialog.OpenByText(text, transform.parent);
			}
		}
		else if(!PlayerPrefs.HasKey("BattleType"))
		{
			//重复添加音效
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_3") as AudioClip);
		}
		// Reached on every path, including a full team and a duplicate.
		m_UserProfileManager.setSelectedArmy(m_arrSelectedArmyArray);
	}
	
	/// <summary>
	/// Returns whether any slot's id equals objDict's id, reloading the team list from the profile
	/// manager as a side effect. A record with an empty id matches any free slot, so it returns
	/// true whenever the team has room.
	/// </summary>
	private bool CheckArmyInList(Dictionary<string, string> objDict)
	{
		bool found = false;
		m_arrSelectedArmyArray = m_UserProfileManager.getSelectedArmy();
		for(int i = 0; i < m_arrSelectedArmyArray.Count; i++)
		{
			Dictionary<string, string> tempDictionary = (Dictionary<string, string>)m_arrSelectedArmyArray[i];
			if(objDict["id"] == tempDictionary["id"])
			{
				found = true;
			}
		}
		return found;
	}
	
	/// <summary>
	/// Fills each unlocked page's attack, blood, grade and order readouts from UserFile and
	/// GetMeiziData; pages named "NoShow" are skipped.
	/// </summary>
	public void UpdateNum()
	{
		for(int i = 0; i < m_ArmyIDArr.Length; i++)
		{
			if(m_ObjArmy[i] == null)
			{
				Debug.Log("i="+i);
			}
			if( (m_ObjArmy[i]).name.Contains("NoShow"))
			{
				continue;
			}
			GameObject attack = m_ObjArmy[i].transform.Find("Desc").Find("attack").gameObject;
			GameObject attackNum = attack.transform.Find("num").gameObject;
			attackNum.GetComponent<SpriteText>().Text = AttackAndLife(m_ArmyIDArr[i], "Attack").ToString();
			GameObject heal = m_ObjArmy[i].transform.Find("Desc").Find("heal").gameObject;
			GameObject healNum = heal.transform.Find("num").gameObject;
			healNum.GetComponent<SpriteText>().Text = AttackAndLife(m_ArmyIDArr[i], "Blood").ToString();
			GameObject step = m_ObjArmy[i].transform.Find("Desc").Find("jieji").gameObject;
			int order = GetMeiziData.instance.GetMeiZiOrder(int.Parse(m_ArmyIDArr[i]));
			CheckOrder(step, order);
			GameObject gra = m_ObjArmy[i].transform.Find("Desc").Find("name").gameObject;
			GameObject cur = gra.transform.Find("current").gameObject;
			int grade = GetMeiziData.instance.GetMeiZiGrade(int.Parse(m_ArmyIDArr[i]));
			cur.GetComponent<SpriteText>().Text = grade.ToString();
			GameObject max = gra.transform.Find("max").gameObject;
			// Maximum grade is 20 at order 0 and grows by 5 per order, so order 2 gives 20 + 2 * 5
			// = 30.
			int max_order = 0;
			if(order == 0)
			{
				max_order = 20;
			}
			else
			{
				max_order = 20 + order * 5;
			}
			max.GetComponent<SpriteText>().Text = max_order.ToString();
		}

	}
	
	/// <summary>
	/// A hide of -1 means no outgoing page, and the shown page slides in after _delay. Otherwise
	/// the outgoing page slides out after _delay and the new one slides in after a fixed 0.6
	/// seconds. Either way the page-number image switches to PageTexture[show], so show must be 0
	/// to 8.
	/// </summary>
	public void ShowArmy(int hide, int show, float _delay)
	{
		if(m_ObjArmy[show] != null && hide == -1)
		{
			m_ObjArmy[show].SetActive(true);
			DoTransformFrom(m_ObjArmy[show].transform.Find("Image"), m_ObjArmy[show].transform.Find("Desc"), _delay);
		}
		// If the outgoing page is null, the incoming one is not shown either.
		if(hide > -1 && m_ObjArmy[hide] != null)
		{
			DoTransformFrom_Leave(m_ObjArmy[hide].transform.Find("Image"), m_ObjArmy[hide].transform.Find("Desc"), _delay);
			if(m_ObjArmy[show] != null)
			{
				m_ObjArmy[show].SetActive(true);
				DoTransformFrom(m_ObjArmy[show].transform.Find("Image"), m_ObjArmy[show].transform.Find("Desc"), 0.6f);
			}
		}
		//换current图片
		GameObject current = m_objRoot.transform.Find("StaticUI").Find("num").Find("current").gameObject;
		current.GetComponent<UIButton>().SetTexture(PageTexture[show]);
	}
	
	private int AttackAndLife(string id, string key)
	{
		// Level-scaled stat: key+"Base" plus (grade - 1) times key+"Correct". With base 100,
		// correct 12 and grade 5 it returns 100 + 4 * 12 = 148, and both fields must parse as
		// integers.
		int tempBase = int.Parse(UserFile.Instance.ReadString(id, key+"Base", UserFile.Instance.m_hasRoleDicContent));
		int tempCorrect = int.Parse(UserFile.Instance.ReadString(id, key+"Correct", UserFile.Instance.m_hasRoleDicContent));
		return tempBase + ((GetMeiziData.instance.GetMeiZiGrade(int.Parse(id)) - 1) * tempCorrect);
	}
	
	private void CheckOrder(GameObject step, int order)
	{
		// Order 0 hides the step icon; order n shows StepTexture[n - 1], so StepTexture needs an
		// entry for every possible order.
		if(order == 0)
		{
			step.SetActive(false);
		}
		else
		{
			step.SetActive(true);
			step.GetComponent<UIButton>().SetTexture(StepTexture[order - 1]);
		}
	}

	private void ButtonControl(IUIObject button)
	{
		// ShowArmy is called before the index changes because it needs the old index as the page
		// to hide. Arriving on a locked page plays that character's "UnLockAudioId" voice.
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);

		if(button == LeftButton && m_nCurrenIndex > 0)
		{
			ShowArmy(m_nCurrenIndex, m_nCurrenIndex - 1, delay);
			m_nCurrenIndex --;
			if(!Lock[m_nCurrenIndex]) //切换梅子页面时播放音效判定
			{
				string id=m_ArmyIDArr[m_nCurrenIndex];
				int audioId=int.Parse(UserFile.Instance.ReadString(id, "UnLockAudioId", UserFile.Instance.m_hasRoleDicContent));
				music.Play(audioId);
			}
		}
		if(button == RightButton && m_nCurrenIndex < 8)
		{
			ShowArmy(m_nCurrenIndex, m_nCurrenIndex + 1, delay);
			m_nCurrenIndex ++;
			if(!Lock[m_nCurrenIndex]) //切换梅子页面时播放音效判定
			{
				string id=m_ArmyIDArr[m_nCurrenIndex];
				int audioId=int.Parse(UserFile.Instance.ReadString(id, "UnLockAudioId", UserFile.Instance.m_hasRoleDicContent));
				music.Play(audioId);
			}
		}
	}

	//末班控件切换过场动画
	private void DoTransformFrom(Transform leftTrans, Transform rightTrans, float _delay)
	{
		//避免动画还没完成时，点击左右选择，导致动画混乱
		Transform theBtn;
		// Cancelling running tweens on both halves first stops repeated clicks from stacking
		// animations.
		List<GameObject> lstTweens = new List<GameObject>();
		lstTweens.Add(leftTrans.gameObject);
		lstTweens.Add(rightTrans.gameObject);
		AnimationController.RemoveItween(lstTweens);
		
		// Locked page: image starts 500 units left and description 900 units right of their
		// resting positions, and the arrows stay enabled.
		if(leftTrans.parent.name.Contains("NoShow"))
		{
			leftTrans.localPosition = lockedImagePos - new Vector3(500f, 0f, 0f);
			rightTrans.localPosition = lockedDescPos + new Vector3(900f, 0f, 0f);
			AnimationController.instance.DoTranslateTo(leftTrans.gameObject, lockedImagePos, time, _delay, null, type, true);

			AnimationController.instance.DoTranslateTo(rightTrans.gameObject, lockedDescPos, time, _delay, null, type, true);
		}
		else
		{
			// Unlocked page: same offsets, but both arrows stay disabled until the image tween
			// completes.
			leftTrans.localPosition = unlockedImagePos - new Vector3(500f, 0f, 0f);
		    rightTrans.localPosition = unlockedDescPos + new Vector3(900f, 0f, 0f);
			RightButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			LeftButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			AnimationController.instance.DoTranslateTo(leftTrans.gameObject, unlockedImagePos, time, _delay, delegate(){
					RightButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
					LeftButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}, type, true);	
			
			AnimationController.instance.DoTranslateTo(rightTrans.gameObject, unlockedDescPos, time, _delay, null, type, true);
		}
		theBtn = rightTrans.Find("button");

		// Only locked pages pulse their "button" child with a scale and transparency tween.
		if(theBtn!=null&&rightTrans.parent.name.Contains("NoShow"))
		{
			AnimationController.RemoveItween(theBtn.gameObject);
			ScaleTransparentController.DoScaleTransparent(theBtn.gameObject, 0.16f, vector,new Vector3(1.6f,1.6f,0));
		}

	}
	
	//缓动离开效果
	private void DoTransformFrom_Leave(Transform leftTrans, Transform rightTrans, float _delay)
	{
		// Slides the page out: image 500 units left, description 900 units right. The completion
		// callbacks re-enable the arrows, deactivate the page and move both halves back by the
		// same amounts, so DoTransformFrom later starts from the resting layout.
		RightButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		LeftButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		List<GameObject> lstTweens = new List<GameObject>();
		lstTweens.Add(leftTrans.gameObject);
		lstTweens.Add(rightTrans.gameObject);
		AnimationController.RemoveItween(lstTweens);
		AnimationController.instance.DoTranslateTo(leftTrans.gameObject, new Vector3(leftTrans.localPosition.x - 500f, leftTrans.localPosition.y, leftTrans.localPosition.z), time, _delay, delegate{
			RightButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			LeftButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);

			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);
			leftTrans.localPosition = new Vector3(leftTrans.localPosition.x + 500f, leftTrans.localPosition.y, leftTrans.localPosition.z);

		}, iTween.EaseType.easeInBackMiddle, true);

		//明细渐变效果消失
		AnimationController.instance.DoTranslateTo(rightTrans.gameObject, new Vector3(rightTrans.localPosition.x + 900f, rightTrans.localPosition.y, rightTrans.localPosition.z), time, _delay, delegate{
			rightTrans.parent.gameObject.SetActive(false);
			rightTrans.localPosition = new Vector3(rightTrans.localPosition.x - 900f, rightTrans.localPosition.y, rightTrans.localPosition.z);
		}, iTween.EaseType.easeInBackMiddle, true);
	}

	void OnEnable()
	{
		// Unity calls OnEnable before Start on the first enable, while m_ObjArmy is still all
		// null, so that call only changes the page-number image and Start then shows the page.
		// Later enables show the current page again, and the arrows are reset because slide tweens
		// leave them disabled until their callbacks run.
		RightButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		LeftButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		ShowArmy(-1, m_nCurrenIndex, delay); //再次打开时显示当前梅子
	}
}
