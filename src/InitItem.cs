/*
 * Fills a scroll list with one shop row per entry in the "Glod" column of the shop table, writing
 * each row's gold and price into the template labels before cloning it. Start then sets a static
 * flag that ShopControl polls through AwakeOver and clears with OverInit, so the shop panel snaps
 * shut once per build. The slider is shown only when there are more than four rows.
 */
using UnityEngine;
using System.Collections.Generic;
public class InitItem : MonoBehaviour {
	public UIScrollList scroll;
	public GameObject item;
	public SpriteText gold_text;
	public SpriteText rmb_text; 
	public UISlider slider;
	private string gold;
	private string rmb;
	private Dictionary< string, Dictionary< string , string> > dic;
	private Dictionary< string , string >line;
	private static bool init_over = false;
	// Use this for initialization
	void Awake () {
		slider.gameObject.SetActive(false);
	}
	void OnEnable()
	{
		slider.Value = 0;
	}
	void Start () {
		dic = UserFile.Instance.m_hasShopItemDicContent;
		line = dic["Glod"];
		// Row keys run "10001", "10002" and so on; rowNumber is appended after "1000", so row 10 gives
		// "100010".
		for(int i = 0 ; i < line.Count; i++ )
		{
			int rowNumber = i+1;
			string itemID = "1000"+rowNumber;
			gold = UserFile.Instance.ReadString(itemID,"Glod",UserFile.Instance.m_hasShopItemDicContent);
			rmb = UserFile.Instance.ReadString(itemID,"RMB",UserFile.Instance.m_hasShopItemDicContent);
			// The template's labels are overwritten before each CreateItem, so each clone takes
			// that row's values rather than the last row's.
			gold_text.text = gold;
			rmb_text.text = "￥"+" "+rmb;
			scroll.CreateItem(item);
		}
		ShowSlider();
		init_over = true;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void ShowSlider()
	{
		if(line.Count > 4)
		{
			slider.gameObject.SetActive(true);
		}
		else if(line.Count <= 4)
		{
			slider.gameObject.SetActive(false);
		}
		slider.Value = 0; 
	}

	public static bool AwakeOver()
	{
		return init_over;
	}

	public static void OverInit()
	{
		init_over = false;
	}
}
