/*
 * Plays a scripted plot conversation before a level, then calls FinishDialog.GameBegin and
 * destroys itself. Start picks the plot from the user profile, and init_Start loads its entries
 * through Plotdialogue. Each entry runs AfterLoadingBg, then Get_Plotdata_init, then
 * InitSpriteFinish, which slides the speaker's portrait in; AddTypeEffect then starts a
 * TypewriterEffectDialog on the text. Clicks routed by Update reach ClickScreen, which finishes
 * the current page, shows the next page or moves to the next entry. The last entry or the skip
 * button leads to PlotOver and BgFadeOutFinish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dialog : MonoBehaviour {
	public delegate void DialogHandle();
	public event DialogHandle dialogEvent;

    public Transform skipButton;
	public UIButton background;
	public Texture2D[] LabelTexture;
	public UIButton Label;
	private string playerdialog;
	/// <summary>
	/// Static, so it outlives this object: init_Start only builds a Plotdialogue when this is null,
	/// and DestroyPlot sets it back to null.
	/// </summary>
	public static Plotdialogue m_nPlotMessage;
	/// <summary>
	/// Pages of the current entry's text, split on "/p"; currentpage indexes into it.
	/// </summary>
	private string[] word;
	
	
	public GameObject DialogText;
	private int Character_SceneID;
	private int CharacterPicPos;

	/// <summary>
	/// Set to 1 once a portrait has been shown on that side and back to 0 by Reset; PlotOver only
	/// slides out the sides that are set.
	/// </summary>
	private int leftShown;
	private int rightShown;

	bool loadingBg = true;
	public Texture2D[] PlayerPic;

	/// <summary>
	/// One portrait object per speaker name, reused by later entries with the same name;
	/// BgFadeOutFinish destroys them all.
	/// </summary>
	private Dictionary<string,GameObject> m_HasPlayer = new Dictionary<string,GameObject>();

	private GameObject  m_ObjCurrentTalker;
	private GameObject m_ObjLeftTalker;
	private GameObject m_ObjRightTalker;
	
	/// <summary>
	/// Dims the portrait on the side that is not speaking; BaseColor restores the speaker.
	/// </summary>
	private Color hidColor = new Color( 0.2f, 0.2f, 0.2f, 1 );
	private Color BaseColor = new Color ( 1, 1, 1, 1 );
	
	private int Character_Partical_Id_after;

	private int plotdata_length;

	/// <summary>
	/// True until the first AfterLoadingBg call has counted the entries.
	/// </summary>
	private bool m_bIsBegin = true;
	
	private string CharacterTalk;
	private int currentdialognum;
	private int currentpage;

	private string m_nPlotId;

	private int m_nPortraitIndex;

	private System.Collections.ArrayList  m_arrPlotList;

	public UIButton m_sCharaterName;

	public Dictionary<string,Texture2D> CharacterName = new Dictionary<string,Texture2D>();

	public GameObject m_ObjCameraRoot;

	private UserProfileManager m_UserProfileManager;

	public Texture2D[] NameTexture;

	public GameObject Prefab;

	public FinishDialog _FinishDialog;

	public string[] Name;
	// Use this for initialization
	void Start () {
		m_ObjCameraRoot.transform.GetChild(0).localPosition = new Vector3(49.6f, 4.08f, 5f);
		m_UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		string gameid = m_UserProfileManager.getGameID();
		
		InitDictionary();
		
		// When the character at index 3 of the game id is 2, no plot is read and the dialog ends
		// at once.
		if( int.Parse(gameid.Substring(3,1)) == 2 )
		{
			m_nPlotId = string.Empty;
		}
		else
		{	
			m_nPlotId = UserFile.Instance.ReadString(gameid,"PlotId",UserFile.Instance.m_hasNormalDicContent);
		}
		// A plot runs only when the id is non-empty, is not "-1" and is listed in m_ListPlotMsg;
		// otherwise the camera's right bound is set and the level starts directly.
		if(!m_nPlotId.Equals(string.Empty) && !m_nPlotId.Equals("-1") && UserFile.Instance.m_ListPlotMsg.Contains(m_nPlotId))
		{
			init_Start();
		}
		else
		{
			Vector3 LEFTMOST_POSITION = StarStrike_CameraDragListener.LEFTMOST_POSITION;
			StarStrike_CameraDragListener.RIGHTMOST_POSITION = new UnityEngine.Vector3(-45.0f, LEFTMOST_POSITION.y, LEFTMOST_POSITION.z);
			BgFadeOutFinish();
		}
	}

	void Update()
	{
		// Clicks are routed by the tag of the collider hit under the pointer; while Lock has the
		// background collider disabled, DialogBK clicks miss.
		Ray ray = UnityEngine.Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (UnityEngine.Physics.Raycast(ray, out hit)) 
		{
			if(hit.collider.tag =="DialogBK")
			{
				if(Input.GetMouseButtonDown (0))
				{
					ClickScreen();
				}
			}
			
			if(hit.collider.tag == "SkipBt")
			{
				if(Input.GetMouseButtonDown (0))
				{
					OnClickSKipButton();
				}
			}
		}
	}

	void InitDictionary()
	{
		for(int i =0;i<Name.Length; i++ )
		{
			CharacterName[Name[i]] = NameTexture[i];
		}

	}
	
	public void ClickScreen()
	{
		// A TypewriterEffectDialog still present means the page is typing, so the click completes
		// it at once; once the component has removed itself, the click moves on.
		if(DialogText.GetComponent<TypewriterEffectDialog>() == null)
		{
			currentpage++;
			if(currentpage >= word.Length )
			{
				NextTalk();
			}
			else
			{
				DialogText.AddComponent<TypewriterEffectDialog>();
				DialogText.GetComponent<TypewriterEffectDialog>().mText = word[currentpage];
			}
		}
		else
		{
			BeginPageShow();
		}
	}

	void Lock()
	{
		background.GetComponent<BoxCollider>().enabled = false;
	}
	
	void Unlock()
	{
		background.GetComponent<BoxCollider>().enabled = true;
	}

	void OnClickSKipButton()
	{
        Debug.Log("OnClickSKipButton()");

		PlotOver();
	}

	void PreTalk()
	{

		Debug.Log("=====PreTalk");
		DialogText.GetComponent<TextMesh>().text = string.Empty;
		InitSpriteFinish();
	}

	void PlotOver()
	{
		if(rightShown > 0)
		{
			// Slides each shown portrait 45 units further out on its side, then drops the
			// background off screen; its oncomplete calls BgFadeOutFinish.
			iTween.MoveTo(m_ObjRightTalker,iTween.Hash("position",new Vector3(m_ObjRightTalker.transform.localPosition.x+45,5.1f,1707),"time",0.25f));
		}
		if(leftShown > 0)
		{
			iTween.MoveTo(m_ObjLeftTalker,iTween.Hash("position",new Vector3(m_ObjLeftTalker.transform.localPosition.x-45,5.1f,1707),"time",0.25f));
		}
		
		iTween.MoveTo(background.gameObject,iTween.Hash("position",new Vector3(-262.3f,-500.0f,0),"time",0.05f,"easetype",iTween.EaseType.easeInBounce,"oncomplete","BgFadeOutFinish","oncompletetarget",this.gameObject));
	}

	void NextTalk()
	{
		currentdialognum++;
		// currentdialognum counts from 0, so with 3 entries the NextTalk that reaches index 3 ends
		// the plot.
		if(currentdialognum >= plotdata_length)
		{
			PlotOver();
		}
		else
			PreTalk();
	}




	void BeginPageShow()
	{
		Debug.Log("BeginPageShow");
		// m_bPlay stops the letter-by-letter Update, and Play lays out the whole page at once
		// before removing the component.
		DialogText.GetComponent<TypewriterEffectDialog>().m_bPlay = true;
		DialogText.GetComponent<TypewriterEffectDialog>().Play(word[currentpage]);
	}

	/// <summary>
	/// Adds a TweenPosition if the object lacks one and sets its range; TweenPosition treats
	/// duration as progress per second.
	/// </summary>
	void PlayTweenPosition(GameObject go,Vector3 from,Vector3 to,float duration)
	{
		
		var tween = go.GetComponent<TweenPosition>();
		if( tween == null )
		{
			tween = go.AddComponent<TweenPosition>();
		}
		
		tween.duration = duration;
		tween.from = from;
		tween.to = to;
		
	}

	public void init_Start()
	{
		
		if(m_nPlotMessage == null)
		{
			m_nPlotMessage = new Plotdialogue(int.Parse(m_nPlotId));
		}
		
		Character_SceneID = m_nPlotMessage.ReturnSceneID();
		m_arrPlotList = m_nPlotMessage.ReturnList();
		// The camera shifts 26.8 units along x per scene: scene 1 puts it at x -55.6, and scene 3
		// puts it at -2.0.
		m_ObjCameraRoot.transform.localPosition = new Vector3(-55.6f+(Character_SceneID-1)*26.8f,7.22f,-2);
		Vector3 LEFTMOST_POSITION = StarStrike_CameraDragListener.LEFTMOST_POSITION;
		// Scene 1 uses a fixed right bound for camera dragging; other scenes pin the bound to the
		// camera's starting position.
		if(Character_SceneID == 1)
		{
			StarStrike_CameraDragListener.RIGHTMOST_POSITION = new UnityEngine.Vector3(-45.0f, 5.8f, -2);
		}
		else
		{
			StarStrike_CameraDragListener.RIGHTMOST_POSITION = m_ObjCameraRoot.transform.localPosition;
		}
		
		InitSpriteFinish();
		
	}

	void InitSpriteFinish() 
	{
		Debug.Log("loading set false---InitSpriteFinish,"+background.name);
	
		// Clicks stay blocked until AddTypeEffect calls Unlock, once the portrait is in place and
		// typing has begun.
		Lock();
		AfterLoadingBg();
		// With no entries AfterLoadingBg has ended the plot, so there is no speaker to place.
		if(plotdata_length == 0) return;
		
		// leftShown and rightShown mark whether that side has shown a portrait yet. The
		// first speaker on a side slides in, and the other side is dimmed with hidColor.
		if(leftShown != 1 && CharacterPicPos == 0)
		{
			if( m_ObjRightTalker != null)
			{
				m_ObjRightTalker.GetComponent<UIButton>().SetColor(hidColor);
			}
			m_ObjLeftTalker = m_ObjCurrentTalker;
			m_ObjLeftTalker.GetComponent<UIButton>().SetColor(BaseColor);
			iTween.MoveTo(m_ObjCurrentTalker,iTween.Hash("position",LeftPosition(),"time",0.25f,"oncomplete","AddTypeEffect","oncompletetarget",this.gameObject));
			Label.SetTexture(LabelTexture[0]);
			leftShown = 1;
		}
		else if( rightShown != 1 && CharacterPicPos == 1)
		{
			if( m_ObjLeftTalker != null)
			{
				m_ObjLeftTalker.GetComponent<UIButton>().SetColor(hidColor);
			}
			m_ObjRightTalker = m_ObjCurrentTalker;
			m_ObjRightTalker.GetComponent<UIButton>().SetColor(BaseColor);
			iTween.MoveTo(m_ObjCurrentTalker,iTween.Hash("position",RightPosition(),"time",0.25f,"oncomplete","AddTypeEffect","oncompletetarget",this.gameObject));
			Label.SetTexture(LabelTexture[1]);
			rightShown = 1;
		}
		else
		{
			// The side already has a portrait. A different speaker starts off screen at x ±733.7,
			// the old portrait slides 45 units out and the new one slides in. The same speaker
			// just brightens and starts typing.
			if (CharacterPicPos == 1)
			{
				if( m_ObjLeftTalker != null)
				{
					m_ObjLeftTalker.GetComponent<UIButton>().SetColor(hidColor);
				}
				Label.SetTexture(LabelTexture[1]);
				if(m_ObjCurrentTalker != m_ObjRightTalker)
				{
					m_ObjCurrentTalker.transform.localPosition = new Vector3(733.7452f,-119.8951f,18.00262f);
					m_ObjCurrentTalker.transform.localRotation = new Quaternion(0,180,0,0);
					iTween.MoveTo(m_ObjRightTalker,iTween.Hash("position",new Vector3(m_ObjRightTalker.transform.localPosition.x+45,5.1f,1707),"time",1f));
					iTween.MoveTo(m_ObjCurrentTalker,iTween.Hash("position",RightPosition(),"time",0.25f,"oncomplete","AddTypeEffect","oncompletetarget",this.gameObject));
				}
				else
				{
					m_ObjRightTalker.GetComponent<UIButton>().SetColor(BaseColor);
					AddTypeEffect();
				}
			}
			
			if(CharacterPicPos == 0)
			{
				if( m_ObjRightTalker != null)
				{
					m_ObjRightTalker.GetComponent<UIButton>().SetColor(hidColor);
				}
				Label.SetTexture(LabelTexture[0]);

				if(m_ObjCurrentTalker != m_ObjLeftTalker)
				{
					m_ObjCurrentTalker.transform.localPosition = new Vector3(-733.7452f,-119.8951f,18.00262f);
					m_ObjCurrentTalker.transform.localRotation = Quaternion.identity;

					iTween.MoveTo(m_ObjLeftTalker,iTween.Hash("position",new Vector3(m_ObjLeftTalker.transform.localPosition.x-45,5.1f,1707),"time",1f));
					iTween.MoveTo(m_ObjCurrentTalker,iTween.Hash("position",LeftPosition(),"time",0.25f,"oncomplete","AddTypeEffect","oncompletetarget",this.gameObject));
				}
				else
				{
					m_ObjLeftTalker.GetComponent<UIButton>().SetColor(BaseColor);
					AddTypeEffect();
				}
			}
		}
	}

	void AddTypeEffect()
	{
		// Reached through the iTween oncomplete, or directly for a speaker already in place. It
		// records the speaker for its side, so later entries compare against that portrait.
		if(CharacterPicPos == 1)
		{
			m_ObjRightTalker.GetComponent<UIButton>().SetColor(BaseColor);
			m_ObjRightTalker = m_ObjCurrentTalker;

		}
		else
		{
			m_ObjLeftTalker.GetComponent<UIButton>().SetColor(BaseColor);
			m_ObjLeftTalker = m_ObjCurrentTalker;
		}
		
		DialogText.AddComponent<TypewriterEffectDialog>();
		DialogText.GetComponent<TypewriterEffectDialog>().mText = playerdialog;
		
		Unlock();
	}


	void BgFadeOutFinish()
	{
		Debug.Log("BgFadeOutFinish.");

		foreach (GameObject portrait in m_HasPlayer.Values)
		    {
				Destroy(portrait);
            }
		_FinishDialog.GameBegin();
		DestroyPlot();
	}
	
	void AfterLoadingBg()
	{
		Debug.Log("=====init_Start_2");
		// Entries are counted on the first call only. An empty plot resets state, raises
		// dialogEvent and destroys this object after 0.2 s.
		if(m_bIsBegin)
		{
			GetPlotData_Length();
		
			if(plotdata_length == 0)
			{
				Reset();
                if (dialogEvent != null)
                {
                    dialogEvent();
                }

                Debug.Log("plotdata_length==0 destoryPlot");
				 Invoke("DestroyPlot",0.2f);

				return ;
			}
			m_bIsBegin = false;
		}
		Get_Plotdata_init(currentdialognum);
	}


	void Get_Plotdata_init(int index)
	{
		// Entry layout from Plotdialogue: [0] name, [1] portrait id, [2] side (0 left, 1 right),
		// [3] text; [1] to [3] may be null.
		string[] item = (string[])m_arrPlotList[index];

		if(item[0] != string.Empty)
		{
			// The name texture is looked up by the name as read; the substitution below changes
			// only the key used for the portrait.
			m_sCharaterName.SetTexture(this.CharacterName[item[0]]);

			m_sCharaterName.name = item[0];
		}
		else
		{
			Debug.LogError("角色名空");
		}
		
		if(!string.IsNullOrEmpty(item[1]))
		{
			// Characters at index 3 and 4 of the portrait id are parsed as a number, which serves
			// as a 1-based index into PlayerPic.
			m_nPortraitIndex = int.Parse(item[1].Substring(3,2));
		}
		else
		{
			m_nPortraitIndex = 0;
		}
		
		if(!string.IsNullOrEmpty(item[2]))
		{
			CharacterPicPos = int.Parse(item[2]);
		}
		else
		{
			CharacterPicPos = 0;
		}
		
		if(!string.IsNullOrEmpty(item[3]))
		{
			CharacterTalk = item[3];
		}
		else
		{
			CharacterTalk = string.Empty;
		}

		if(item[0]=="？？？")
		{
			item[0]="熊猫";
		}

		if(!m_HasPlayer.ContainsKey(item[0]))
		{
			GameObject newPlayer = Instantiate(Prefab) as GameObject;
			// The speaker named "2 3 3" gets a shorter vertical scale here and a higher y in
			// RightPosition.
			if(item[0]!="2 3 3")
			{
				newPlayer.transform.localScale = new Vector3(0.034f,0.034f,1);
			}
			else
			{
				newPlayer.transform.localScale = new Vector3(0.034f,0.03f,1);
			}
			// With no portrait id (0) the portrait keeps the prefab's own picture.
			if(m_nPortraitIndex > 0)
				newPlayer.GetComponent<UIButton>().SetTexture(PlayerPic[m_nPortraitIndex-1]);
			m_ObjCurrentTalker = newPlayer;
			m_HasPlayer.Add(item[0],newPlayer);

			// A new right-side portrait starts off screen to the right; a new left one keeps the
			// prefab's position until InitSpriteFinish moves it.
			if(CharacterPicPos == 1)
			{
				m_ObjCurrentTalker.transform.localPosition = new Vector3(733.7452f,-119.8951f,18.00262f);
				m_ObjCurrentTalker.transform.localRotation = new Quaternion(0,180,0,0);
			}

		}
		else
		{
			m_ObjCurrentTalker = m_HasPlayer[item[0]];
		}
		
		
		CharacterTalk = CharacterTalk.Replace("/n","\n");
		// "/n" becomes a line break and "/p" separates pages, with empty pages dropped: "Hi/pA/nB"
		// gives ["Hi", "A\nB"]. A talk with no text keeps one empty page.
		word = CharacterTalk.Split(new string[]{"/p"},System.StringSplitOptions.RemoveEmptyEntries);
		if(word.Length == 0) word = new string[]{string.Empty};
		currentpage = 0;
		playerdialog = word[0];
		
	}

	void GetPlotData_Length()
	{
		// Adds one per entry onto the current value, which Reset sets to 0.
		for(int i = 0; i<m_arrPlotList.Count;i++)
		{
			plotdata_length++;
		}
	}

	Vector3 LeftPosition()
	{
		// Portrait positions follow the camera's 26.8-per-scene shift: for scene 2 this gives x
		// -41.90963, and RightPosition gives -18.2.
		return new Vector3(-68.70963f+(Character_SceneID-1)*26.8f,5.153917f,1707);
	}

	Vector3 RightPosition()
	{
		Vector3 vec2 = new Vector3(0f,0f,0f);
		if(m_sCharaterName.name != "2 3 3" )
		{
			vec2 = new Vector3(-45f+(Character_SceneID-1)*26.8f,5.153917f,1707);
		}
		else
		{
			vec2 = new Vector3(-45f+(Character_SceneID-1)*26.8f,7.63f,1707);
		}
		return vec2;

	}

	void Reset()
	{
		loadingBg = true;
		currentdialognum = 0;
		playerdialog = string.Empty;
		leftShown = 0;
		rightShown = 0;
		plotdata_length = 0;
		// Besides clearing the counters and page text, this restores the background to opaque
		// white.
		background.color = new Color(1f,1f,1f,1f);
	}

	void DestroyPlot()
	{
		Debug.Log("destory plotmessage");
		// Clearing the static lets the next Dialog build its own Plotdialogue from its plot id.
		m_nPlotMessage = null;

		Destroy(gameObject);
	}
}
