/*
 * Runs a two-page item panel. The buttons step m_page, swap the page texture and slide six item
 * backgrounds between two x positions with staggered iTween moves, while CannotEquips entries get
 * a scale-transparent effect. Start records each item's spot shifted right by gap. Every enable
 * resets to page 1 and sets a flag that LateUpdate turns into a slide-in from that shifted spot.
 * Next, Previous and the slide-in all aim at targets built from the same stored Vec fields and
 * share the time, easing and gap settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovePage : MonoBehaviour {
	/// <summary>
	/// The current page, counted from 1. SetPage reads m_arrPage[m_page-1], so the value must stay
	/// within 1..m_total.
	/// </summary>
	public int m_page=1;
	public int m_total=2;
	
	public Transform m_panel;
	public TextMesh m_text;
	public UIButton m_left;
	public UIButton m_right;
	public GameObject m_objCurrenPage;
	/// <summary>
	/// Needs at least m_total textures, one per page in page order.
	/// </summary>
	public Texture2D[] m_arrPage;
	
	public GameObject itemBG1;
	public GameObject itemBG2;
	public GameObject itemBG3;
	public GameObject itemBG4;
	public GameObject itemBG5;
	public GameObject itemBG6;
	
	/// <summary>
	/// Each holds the item's Start position plus gap on x, which is the off-screen start of the
	/// slide-in. Vec minus gap is the page-1 spot and Vec minus 2*gap the page-2 spot.
	/// </summary>
	private Vector3 itemBG1Vec;
	private Vector3 itemBG2Vec;
	private Vector3 itemBG3Vec;
	private Vector3 itemBG4Vec;
	private Vector3 itemBG5Vec;
	private Vector3 itemBG6Vec;
	
	/// <summary>
	/// Scale of CannotEquips[0], taken in Start and passed to every CannotEquips effect.
	/// </summary>
	private Vector3 cannotEquipsScale;
	
	/// <summary>
	/// Next reads indexes 3 to 5 and the other paths read 0 to 2, so six entries are needed.
	/// </summary>
	public List<GameObject> CannotEquips;
	
	private float time=0.8f;
	/// <summary>
	/// easeOutBack overshoots the target slightly before settling.
	/// </summary>
	private iTween.EaseType type=iTween.EaseType.easeOutBack;
	
	/// <summary>
	/// The x offset in local units between an item's positions. For example, an item placed at x
	/// 100 is stored as 1300, slides in to 100, and Next sends it to -1100.
	/// </summary>
	private float gap=1200f;
	
	private Vector2 vector=new Vector2(0.72f,0.72f);
	
	/// <summary>
	/// Set in OnEnable and consumed once by LateUpdate.
	/// </summary>
	private bool startMove=false;
	
	/// <summary>
	/// Moves trans2 and trans3 by gap from where they stand now, with start delays of delay+0.1 and
	/// delay+0.2.
	/// </summary>
	private void DoTranslate(Transform trans1,Transform trans2, Transform trans3, float gap, float delay)
	{
		List<GameObject> objs=new List<GameObject>();
		objs.Add(trans1.gameObject);
		objs.Add(trans1.gameObject);
		objs.Add(trans3.gameObject);
		AnimationController.RemoveItween(objs);
		 
		AnimationController.instance.DoTranslateTo(trans2.gameObject, new Vector3(trans2.localPosition.x+gap, trans2.localPosition.y, trans2.localPosition.z),time,delay+0.1f,null,type,true);
		AnimationController.instance.DoTranslateTo(trans3.gameObject, new Vector3(trans3.localPosition.x+gap, trans3.localPosition.y, trans3.localPosition.z),time,delay+0.2f,null,type,true);
		return;
	}
	
	public void Next(IUIObject button)
	{
		// The click sound plays before the limit check, so it is heard even when the call returns
		// early.
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
		
		if(m_page >= m_total)
		{
			return;
		}
		// m_page changes before SetPage so the new page's texture is shown.
		m_page++;
	
		SetPage();
		
		List<GameObject> objs=new List<GameObject>();
		objs.Add(itemBG1);
		objs.Add(itemBG2);
		objs.Add(itemBG3);
		objs.Add(itemBG4);
		objs.Add(itemBG5);
		objs.Add(itemBG6);
		AnimationController.RemoveItween(objs);
		
		// The target is Vec-2*gap on every call, whatever m_page is. Delays run from 0 to 0.5 for
		// items 1 to 6, so the items leave left to right.
		AnimationController.instance.DoTranslateTo(itemBG1, itemBG1Vec-new Vector3(2*gap,0,0),time,0f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG2, itemBG2Vec-new Vector3(2*gap,0,0),time,0.1f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG3, itemBG3Vec-new Vector3(2*gap,0,0),time,0.2f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG4, itemBG4Vec-new Vector3(2*gap,0,0),time,0.3f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG5, itemBG5Vec-new Vector3(2*gap,0,0),time,0.4f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG6, itemBG6Vec-new Vector3(2*gap,0,0),time,0.5f,null,type,true);
		
		// Next animates CannotEquips 3 to 5, while Previous and the slide-in animate 0 to 2.
		ScaleTransparentController.DoScaleTransparent(CannotEquips[3],0.3f,vector,cannotEquipsScale);
		ScaleTransparentController.DoScaleTransparent(CannotEquips[4],0.4f,vector,cannotEquipsScale);
		ScaleTransparentController.DoScaleTransparent(CannotEquips[5],0.5f,vector,cannotEquipsScale);
		
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);
	}
	
	public void Previous(IUIObject button)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
		
		if(m_page <= 1)
		{
			return;
		}
		m_page--;
		
		SetPage();
				
		List<GameObject> objs=new List<GameObject>();
		objs.Add(itemBG1);
		objs.Add(itemBG2);
		objs.Add(itemBG3);
		objs.Add(itemBG4);
		objs.Add(itemBG5);
		objs.Add(itemBG6);
		AnimationController.RemoveItween(objs);
		
		// Returns each item to Vec-gap, its page-1 spot. Item 6 starts first, so the stagger runs
		// right to left.
		AnimationController.instance.DoTranslateTo(itemBG6, itemBG6Vec-new Vector3(gap,0,0),time,0f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG5, itemBG5Vec-new Vector3(gap,0,0),time,0.1f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG4, itemBG4Vec-new Vector3(gap,0,0),time,0.2f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG3, itemBG3Vec-new Vector3(gap,0,0),time,0.3f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG2, itemBG2Vec-new Vector3(gap,0,0),time,0.4f,null,type,true);
		AnimationController.instance.DoTranslateTo(itemBG1, itemBG1Vec-new Vector3(gap,0,0),time,0.5f,null,type,true);
		
		ScaleTransparentController.DoScaleTransparent(CannotEquips[0],0.3f,vector,cannotEquipsScale);
		ScaleTransparentController.DoScaleTransparent(CannotEquips[1],0.4f,vector,cannotEquipsScale);
		ScaleTransparentController.DoScaleTransparent(CannotEquips[2],0.5f,vector,cannotEquipsScale);
		
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);
	}
	
	public void SetPage()
	{
		// Requires 1 <= m_page <= m_arrPage.Length, or the index is out of range.
		m_objCurrenPage.renderer.material.mainTexture=m_arrPage[m_page-1];
	}
	
	/// <summary>
	/// Returns early on page 1, so m_panel is reset only when leaving another page.
	/// </summary>
	public void ResetRage()
	{
		if(m_page == 1)
		{
			return;
		}
		m_panel.localPosition=new Vector3(0, 0, 0);
		m_page=1;
		SetPage();
	}
	
	/// <summary>
	/// Unity calls OnEnable before Start on first activation, so the Vec fields may still be zero
	/// here. The slide-in is therefore deferred to LateUpdate, which runs after Start.
	/// </summary>
	void OnEnable () {
		ResetRage();
		
		startMove=true;
	}
	
	// Use this for initialization
	void Start () {
		m_left.SetValueChangedDelegate(Previous);
		m_right.SetValueChangedDelegate(Next);
		
		// Taken once from the editor placement, so the items must sit at their page-1 spots when
		// Start runs.
		itemBG1Vec=itemBG1.transform.localPosition+new Vector3(gap,0,0);
		itemBG2Vec=itemBG2.transform.localPosition+new Vector3(gap,0,0);
		itemBG3Vec=itemBG3.transform.localPosition+new Vector3(gap,0,0);
		itemBG4Vec=itemBG4.transform.localPosition+new Vector3(gap,0,0);
		itemBG5Vec=itemBG5.transform.localPosition+new Vector3(gap,0,0);
		itemBG6Vec=itemBG6.transform.localPosition+new Vector3(gap,0,0);
		
		cannotEquipsScale=CannotEquips[0].transform.localScale;
		
	}
	
	void LateUpdate()
	{
		if(startMove)
		{
			// Cleared first so the entrance runs once per enable.
			startMove=false;			
			
			// Snaps each item a gap to the right, then slides it back with delays from 0.1 to 0.6,
			// so every enable replays the entrance.
			itemBG1.transform.localPosition=itemBG1Vec;
			itemBG2.transform.localPosition=itemBG2Vec;
			itemBG3.transform.localPosition=itemBG3Vec;
			itemBG4.transform.localPosition=itemBG4Vec;
			itemBG5.transform.localPosition=itemBG5Vec;
			itemBG6.transform.localPosition=itemBG6Vec;
			
			List<GameObject> objs=new List<GameObject>();
			objs.Add(itemBG1);
			objs.Add(itemBG2);
			objs.Add(itemBG3);
			objs.Add(itemBG4);
			objs.Add(itemBG5);
			objs.Add(itemBG6);
			AnimationController.RemoveItween(objs);
			
			AnimationController.instance.DoTranslateTo(itemBG1, itemBG1Vec-new Vector3(gap,0,0),time,0.1f,null,type,true);
			AnimationController.instance.DoTranslateTo(itemBG2, itemBG2Vec-new Vector3(gap,0,0),time,0.2f,null,type,true);
			AnimationController.instance.DoTranslateTo(itemBG3, itemBG3Vec-new Vector3(gap,0,0),time,0.3f,null,type,true);
			AnimationController.instance.DoTranslateTo(itemBG4, itemBG4Vec-new Vector3(gap,0,0),time,0.4f,null,type,true);
			AnimationController.instance.DoTranslateTo(itemBG5, itemBG5Vec-new Vector3(gap,0,0),time,0.5f,null,type,true);
			AnimationController.instance.DoTranslateTo(itemBG6, itemBG6Vec-new Vector3(gap,0,0),time,0.6f,null,type,true);
			
			ScaleTransparentController.DoScaleTransparent(CannotEquips[0],0.1f,vector,cannotEquipsScale);
			ScaleTransparentController.DoScaleTransparent(CannotEquips[1],0.2f,vector,cannotEquipsScale);
			ScaleTransparentController.DoScaleTransparent(CannotEquips[2],0.3f,vector,cannotEquipsScale);
		}	
	}
}
