/*
 * Drives a selection screen of nine buttons, each tied to a fixed numeric id, plus a lurenjia
 * button. Init and ShowMeiziData read the team list from UserProfileManager and the grade and
 * order table from GetMeiziData. ReadMeiZiData then styles each button as locked or unlocked
 * against the saved gameLevel and marks ids that are in the team. A click stores the button and
 * closes the door through DoorController, and the matching OnCompelete method swaps panels and
 * plays a random clip for the chosen id. Locked buttons carry the tag lock, which both click paths
 * check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChooseControl : MonoBehaviour {
	/// <summary>
	/// Set in Start, so it holds whichever instance started last, and it stays null until some
	/// Start has run.
	/// </summary>
	public static ChooseControl ins;
	
	public UIButton baihe;
	public UIButton lianou;
	public UIButton migan;
	public UIButton putao;
	public UIButton shanzhu;
	public UIButton xiangcai;
	public UIButton xiaokui;
	public UIButton xueli;
	public UIButton yumi;
	
	public GameObject mainResearch;
	public GameObject mainMeiZi;
	public UIButton lurenjia;
	/// <summary>
	/// Tint applied to a locked button's material in ReadMeiZiData; unlocked buttons get white
	/// instead.
	/// </summary>
	public Color color;
	private GetMeiziData meiziData;
	/// <summary>
	/// Keyed by the id as a string; each value holds a grade and an order separated by an
	/// apostrophe, which ReadMeiZiData splits.
	/// </summary>
	private Dictionary<string,string>  m_hasMeiZiDateTabel;
	
	/// <summary>
	/// Saved level that ReadMeiZiData compares with each id's UnLock value to decide whether the
	/// button is locked.
	/// </summary>
	private int currentLevel;
	
	/// <summary>
	/// Id of the last button opened through OnCompelete_GetBeclickId; these are the same ids that
	/// ShowMeiziData passes to ReadMeiZiData.
	/// </summary>
	public int beClickId;
	public GameObject MeiZiAdvAndR;
	public GameObject MeiZiChoose;
	
	private ArrayList selectedArmyArray;
	private UserProfileManager _UserProfileManager;
	
	/// <summary>
	/// Team ids kept as strings; entries whose id is empty are skipped when the list is filled.
	/// </summary>
	private ArrayList teamIds;
	/// <summary>
	/// Shared across ReadMeiZiData calls, so when the team list is empty a button reads whatever
	/// the previous call or Show left here.
	/// </summary>
	private bool isJoin;
	
	public GameObject AdvPanel;
	public GameObject RPanel;
	public MusicPlayer music;
	
	
	/// <summary>
	/// All nine buttons share one handler, and OnCompelete_GetBeclickId tells them apart by
	/// GameObject name.
	/// </summary>
	void Start ()
	{
		ins = this;
		baihe.SetValueChangedDelegate(GetBeclickId);
		lianou.SetValueChangedDelegate(GetBeclickId);
		migan.SetValueChangedDelegate(GetBeclickId);
		putao.SetValueChangedDelegate(GetBeclickId);
		shanzhu.SetValueChangedDelegate(GetBeclickId);
		xiangcai.SetValueChangedDelegate(GetBeclickId);
		xiaokui.SetValueChangedDelegate(GetBeclickId);
		xueli.SetValueChangedDelegate(GetBeclickId);
		yumi.SetValueChangedDelegate(GetBeclickId);
		
		lurenjia.SetValueChangedDelegate(OnLurenjiaClick);
		Init();
	}
	
	/// <summary>
	/// Order matters here: the table and currentLevel must be set before ShowMeiziData, because
	/// ReadMeiZiData indexes the table and compares against the level. The scene needs an object
	/// named UserProfile that has a UserProfileManager.
	/// </summary>
	public void Init()
	{
		meiziData = GetMeiziData._instance;
		
		m_hasMeiZiDateTabel = meiziData.m_hasMeiZiDateTabel;
		
		_UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		selectedArmyArray = _UserProfileManager.getSelectedArmy();
		
		teamIds = new ArrayList();
		
		// Each entry is cast to Dictionary<string,string> and read at key id, so an entry of
		// another type or one without that key throws.
		for (int i = 0; i < selectedArmyArray.Count; i++)
		{
			Dictionary<string,string> army;
		    army = (Dictionary<string,string>)selectedArmyArray[i];
			if (army["id"] != string.Empty)
			{
				teamIds.Add(army["id"]);
			}
		}
		
		GetCurrentLevel();
		
		ShowMeiziData();
	}
	
	
	/// <summary>
	/// Handler for lurenjia; the panel swap is in the method handed to DoorController.CloseDoor,
	/// not here.
	/// </summary>
	void OnLurenjiaClick(IUIObject obj)
	{
	    AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
	    DoorController.instance.CloseDoor(OnCompelete_OnLurenjiaClick);
	    CutControl.instance.SetActive(EnumController.BtnType.Research);
	}
	void OnCompelete_OnLurenjiaClick()
	{
		// Fixed id passed to PlayAudio, which looks it up in the role table the same way as the
		// button ids.
		int  research = 1000000;
		mainMeiZi.SetActive(false);
		mainResearch.SetActive(true);
		PlayAudio(research);
	}
	/// <summary>
	/// Toggles MeiZiChoose. Only when opening does it rebuild teamIds and clear isJoin for an empty
	/// team, because ReadMeiZiData's search loop leaves isJoin untouched in that case.
	/// ShowMeiziData runs either way.
	/// </summary>
	public void Show()
	{
		if(MeiZiChoose.activeInHierarchy)
		{
			MeiZiChoose.SetActive(false);
		}else{
			MeiZiChoose.SetActive(true);
			
			_UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
            selectedArmyArray = _UserProfileManager.getSelectedArmy();
		
		     teamIds = new ArrayList();
		
		    for (int i = 0; i < selectedArmyArray.Count; i++)
		    {
			    Dictionary<string,string> army;
		    	army = (Dictionary<string,string>)selectedArmyArray[i];
			    if (army["id"] != string.Empty)
			    {
				teamIds.Add(army["id"]);
			    }
		    }
			
			if(teamIds.Count == 0)
				isJoin = false;
		}
		
		ShowMeiziData();
	}
	
	public void GetCurrentLevel()
	{
		// PlayerPrefs.GetInt returns 0 when the key is missing, so with no saved level every id
		// whose UnLock value is above 0 shows as locked.
		currentLevel = PlayerPrefs.GetInt("gameLevel");
	}
	
	/// <summary>
	/// The parameter shadows the beClickId field. Example: an entry of 12;15;20 splits into three
	/// parts, and Random.Range(0, 3) picks index 0, 1 or 2 because the int upper bound is
	/// exclusive; that part is then parsed and played. A part that is not an integer makes
	/// int.Parse throw.
	/// </summary>
	public void PlayAudio(int beClickId)
	{
		
		string AudioNamemeiziString = UserFile.Instance.ReadString(beClickId.ToString(),"ResearchAudioId",UserFile.Instance.m_hasRoleDicContent);
		string[] AudioNameArray = AudioNamemeiziString.Split(';');
		int _random = Random.Range(0, AudioNameArray.Length);
		int   _result = int.Parse(AudioNameArray[_random]);
		music.Play(_result,false,1);
	}
	/// <summary>
	/// Holds the clicked object so that the parameterless door callback can read it.
	/// </summary>
	IUIObject iUIObj;
	
	public void GetBeclickId(IUIObject obj)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
		iUIObj = obj; 
		// Locked buttons return here, before any door or panel change.
		if(iUIObj.gameObject.tag == "lock")return;
		
		DoorController.instance.CloseDoor(OnCompelete_GetBeclickId);
	    CutControl.instance.SetActive(EnumController.BtnType.Research);
	}
	/// <summary>
	/// Matches the stored button by name, and a name outside the nine does nothing. Each branch
	/// sets beClickId to the id ReadMeiZiData uses for that button, shows MeiZiAdvAndR, hides the
	/// choose, Adv and R panels, and plays audio for that id.
	/// </summary>
	public void OnCompelete_GetBeclickId()
	{
		if(iUIObj.name == "baihe")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000011;
			MeiZiAdvAndR.SetActive(true);
			// GameObject.Find only searches active objects, so MeiZiUpControl has to be active at
			// this point.
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			
			PlayAudio(beClickId);
		}
		else if(iUIObj.name == "lianou")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000003;
			MeiZiAdvAndR.SetActive(true);
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			PlayAudio(beClickId);
		}
		else if(iUIObj.name=="migan")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000008;
			MeiZiAdvAndR.SetActive(true);
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			PlayAudio(beClickId);
		}
		else if(iUIObj.name == "putao")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000009;
			MeiZiAdvAndR.SetActive(true);
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			PlayAudio(beClickId);
		}
		else if(iUIObj.name == "shanzhu")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000006;
			MeiZiAdvAndR.SetActive(true);
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			PlayAudio(beClickId);
		}
		else if(iUIObj.name == "xiangcai")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000004;
			MeiZiAdvAndR.SetActive(true);
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			PlayAudio(beClickId);
		}
		else if(iUIObj.name == "xiaokui")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000010;
			MeiZiAdvAndR.SetActive(true);
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			PlayAudio(beClickId);
		}
		else if(iUIObj.name == "xueli")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000005;
			MeiZiAdvAndR.SetActive(true);
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			PlayAudio(beClickId);
		}
		else if(iUIObj.name == "yumi")
		{
			if(iUIObj.gameObject.tag == "lock")return;
			
			beClickId = 1000007;
			MeiZiAdvAndR.SetActive(true);
			GameObject.Find("MeiZiUpControl").GetComponent<MeiZiUpControl>().ShowMeiZiUp();
			MeiZiChoose.SetActive(false);
			AdvPanel.SetActive(false);
			RPanel.SetActive(false);
			PlayAudio(beClickId);
		}
	}
	
	/// <summary>
	/// Rebuilds teamIds on each call so the haveJoin marks follow the current team, then styles
	/// every button; it relies on Init having already set the table and currentLevel.
	/// </summary>
	public void ShowMeiziData()
	{
		_UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		selectedArmyArray = _UserProfileManager.getSelectedArmy();
		
		teamIds = new ArrayList();
		
		for (int i = 0; i < selectedArmyArray.Count; i++)
		{
			Dictionary<string,string> army;
		    army = (Dictionary<string,string>)selectedArmyArray[i];
			if (army["id"] != string.Empty)
			{
				teamIds.Add(army["id"]);
			}
		}
		
		ReadMeiZiData(baihe,1000011);
		ReadMeiZiData(lianou,1000003);
		ReadMeiZiData(migan,1000008);
		ReadMeiZiData(putao,1000009);
		ReadMeiZiData(shanzhu,1000006);
		ReadMeiZiData(xiangcai,1000004);
		ReadMeiZiData(xiaokui,1000010);
		ReadMeiZiData(xueli,1000005);
		ReadMeiZiData(yumi,1000007);
		
	}
	
	/// <summary>
	/// Scratch reference reused by each ReadMeiZiData call.
	/// </summary>
	GameObject go;
	
	/// <summary>
	/// Styles one button from its table entry and the unlock rule. A missing id throws
	/// KeyNotFoundException from the dictionary indexer, and an entry with no apostrophe throws
	/// when index 1 is read.
	/// </summary>
	public void ReadMeiZiData(UIButton uiBtn,int id)
	{
		go= uiBtn.gameObject;
	 	// Order starts visible; the branches below hide it for order 0 and for the first step of
	 	// each colour band.
	 	go.transform.Find("tagName").Find("Order").gameObject.SetActive(true);
		
		string meiZiInfor = m_hasMeiZiDateTabel[id.ToString()];
						
						
		string[] meiZiInforArray = meiZiInfor.Split('\'');
						
						
		string currentGrade = meiZiInforArray[0];
						
	    string currentOrder = meiZiInforArray[1];
						
						
						
	    go.transform.Find("tagName").Find("Grade").GetComponent<SpriteText>().Text = "LV."+currentGrade;
						
	    go.transform.Find("tagName").Find("Order").GetComponent<SpriteText>().Text = currentOrder;
						
							// Order picks the colour band. Example: 0 gives white with no colour
							// badge and no number; 3 falls in 1 to 4, so it is green with number 2
							// (3 minus 1); 7 falls to the else branch, so it is blue with number 2
							// (7 minus 5). Orders 1 and 5 hide the number.
							int order = int.Parse(currentOrder);
							if(order == 0)
							{
								go.transform.Find("tagName").Find("goColour").gameObject.SetActive(false);
								
								go.transform.Find("tagName").Find("Order").gameObject.SetActive(false);
								
								go.transform.Find("tagName").renderer.material.mainTexture = Resources.Load("MatTexture/infoWhite") as Texture;
							}
							else if(1<= order && order <= 4)
							{
							    go.transform.Find("tagName").Find("goColour").gameObject.SetActive(true);
								
							    go.transform.Find("tagName").Find("goColour").renderer.material.mainTexture = Resources.Load("MatTexture/Green") as Texture;
							
							    go.transform.Find("tagName").Find("Order").gameObject.SetActive(true);
							
							    go.transform.Find("tagName").Find("Order").GetComponent<SpriteText>().Text = (int.Parse(currentOrder)-1).ToString();
							    if(int.Parse(currentOrder) == 1)
							    {
							    	go.transform.Find("tagName").Find("Order").gameObject.SetActive(false);
							    }
								go.transform.Find("tagName").renderer.material.mainTexture = Resources.Load("MatTexture/infoGreen") as Texture;
							}
							else
							{
							    go.transform.Find("tagName").Find("goColour").gameObject.SetActive(true);
							
							    go.transform.Find("tagName").Find("goColour").renderer.material.mainTexture = Resources.Load("MatTexture/Blue") as Texture;
							
							    go.transform.Find("tagName").Find("Order").gameObject.SetActive(true);
							
							    go.transform.Find("tagName").Find("Order").GetComponent<SpriteText>().Text = (int.Parse(currentOrder)-5).ToString();
							    if(int.Parse(currentOrder) == 5)
							    {
							    	go.transform.Find("tagName").Find("Order").gameObject.SetActive(false);
							    }
							
							    go.transform.Find("tagName").renderer.material.mainTexture = Resources.Load("MatTexture/infoBlue") as Texture;
							}	
							
							// The button unlocks once the saved level reaches the UnLock value:
							// level 5 with UnLock 5 unlocks, but level 4 does not.
							int unlockLevel = int.Parse(UserFile.Instance.ReadString(id.ToString(),"UnLock",UserFile.Instance.m_hasRoleDicContent));
							if(currentLevel >= unlockLevel)
							{
								go.renderer.material.color = Color.white;
							    go.transform.Find("tagName").gameObject.SetActive(true);
								
							    go.transform.FindChild("unlockTime").gameObject.SetActive(false);
							    
								go.transform.FindChild("lockMeiZiName").gameObject.SetActive(false);
								
								
								// The search stops at the first match. An empty list skips the
								// loop and leaves isJoin as it was, which the teamIds.Count check
								// below covers.
								for(int i = 0; i < teamIds.Count; i ++)
								{
									// Team ids are stored as strings, so each is parsed for an
									// integer compare with id.
									if(int.Parse(teamIds[i].ToString()) == id)
									{
										isJoin = true;
										break;
									}
									else
									{
										isJoin = false;
									}
								}
								
								if(isJoin == false)
								{
									go.transform.Find("tagName").Find("haveJoin").gameObject.SetActive(false);
								}
								else
								{
									go.transform.Find("tagName").Find("haveJoin").gameObject.SetActive(true);
									
									// An empty team leaves isJoin as an earlier call set it, so
									// haveJoin is hidden here anyway.
									if(teamIds.Count == 0)
										go.transform.Find("tagName").Find("haveJoin").gameObject.SetActive(false);
								}
							
							}
							else
							{
								go.renderer.material.color = this.color;
							    go.transform.Find("tagName").gameObject.SetActive(false);
							
							    // GetBeclickId and OnCompelete_GetBeclickId check this tag to
							    // ignore a click.
							    go.tag = "lock";
							
							    go.transform.FindChild("unlockTime").gameObject.SetActive(true);
							
							    // Shows unlockLevel inside the label text.
							    go.transform.FindChild("unlockTime").GetComponent<SpriteText>().Text ="第"+unlockLevel+"关开启";
								
							    go.transform.FindChild("lockMeiZiName").gameObject.SetActive(true);
							}
		
	}
}
