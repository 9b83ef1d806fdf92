/*
 * Animates the shop panel open and closed by lerping its scale toward 0.6 or 0 each frame, with
 * Show and Close choosing the direction. Because Lerp only approaches its target, motion stops
 * once scale x passes 0.58 or drops to 0.0005. When InitItem reports a fresh build, the panel
 * snaps shut and the flag is cleared.
 */
using UnityEngine;

public class ShopControl : MonoBehaviour {
	public Transform shop;
	public SpriteText userCoin;
    private bool show;
    private bool close;
    private SpriteText coinLabel;
	private float showSpeed = 5f;
	private float closeSpeed = 9F;
    void Awake()
    {  
        coinLabel = shop.FindChild("Gold").FindChild("CoinLabel").GetComponent<SpriteText>();
    }
	// Use this for initialization
	void  Start () {

	}
	// Update is called once per frame
	void Update () {
        coinLabel.Text = userCoin.text;
        if (InitItem.AwakeOver())
        {
            show = false;
            close = false;
            shop.localScale = new Vector3(0, 0, 0);
            InitItem.OverInit();
        }
        if (shop.localScale.x >= 0.58f)
        {
            show = false;
        }
        else if (shop.localScale.x <= 0.0005f)
        {
            close = false;
        } 
		if(show)
		{
			ShowShop();
		}
		if(close)
		{
			CloseShop();
		}
	}
	void ShowShop()
	{
		// With showSpeed 5 at 60 fps, t is about 0.083, so each frame covers about 8% of the
		// remaining gap to 0.6.
		shop.localScale = new Vector3(Mathf.Lerp(shop.localScale.x , 0.6f , showSpeed *Time.deltaTime ) , Mathf.Lerp(shop.localScale.y , 0.6f , showSpeed *Time.deltaTime ) ,Mathf.Lerp(shop.localScale.z , 0.6f , showSpeed *Time.deltaTime ) );
	}
	void CloseShop()
	{
		shop.localScale = new Vector3(Mathf.Lerp(shop.localScale.x , 0f , closeSpeed *Time.deltaTime ) , Mathf.Lerp(shop.localScale.y , 0f , closeSpeed *Time.deltaTime ) ,Mathf.Lerp(shop.localScale.z , 0f , closeSpeed *Time.deltaTime ) );
	}
	void Show()
	{
        show = true;
        close = false;  
	}
	void Close()
	{
        show = false;
        close = true;   
	}
}
