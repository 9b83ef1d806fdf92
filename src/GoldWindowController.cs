/*
 * Wires three UI buttons to dialogs: Start registers a value-changed handler on each, and each
 * handler plays the same click sound before asking LoadResourceController to open its matching
 * dialog.
 */
using UnityEngine;

public class GoldWindowController : MonoBehaviour 
{

	public UIButton glod;
	public UIButton VIP;
	public UIButton iceCream;
	
	
	// Use this for initialization
	void Start () 
	{
		glod.SetValueChangedDelegate( this.OnGoldBtnClick );
		VIP.SetValueChangedDelegate( this.OnVIPBtnClick );
		iceCream.SetValueChangedDelegate( this.OnIceCreamClick ); 
		
	}
	
	
	void OnGoldBtnClick( IUIObject obj )
	{
		AudioManager.Instance.Play( Resources.Load( "Music/sound_pub_9" ) as AudioClip );
		LoadResourceController.ShowGoldWindowDialog();
	}
	
	void OnVIPBtnClick( IUIObject obj )
	{
		// Acts only for non-VIP users; when M_bIsVip is set, the click does nothing, not even the
		// sound.
		if( !UserProfileManager.M_bIsVip )
		{
			AudioManager.Instance.Play( Resources.Load( "Music/sound_pub_9" ) as AudioClip );
			LoadResourceController.ShowGoldWindowDialogForVIP();
		}
	}
	
	void OnIceCreamClick( IUIObject obj )
	{
		AudioManager.Instance.Play( Resources.Load( "Music/sound_pub_9" ) as AudioClip );
		LoadResourceController.ShowIceCreamDialog();	
	}

}
