/*
 * Buy charges this button's gold amount through the RunSdk payment call; coins are added to the
 * shared coin text, saved and VIP granted only inside the payment callback.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour {
	private SpriteText gold_count_text;
	private int goldCount;
	private string gold;
	void Awake () {
		// The price is read once here, so later changes to the label text are not what gets
		// charged.
		gold = transform.FindChild("Gold").FindChild("lab").GetComponent<SpriteText>().text;
	}
	void Start () {
		gold_count_text = CutControl.instance.currentCoin;
	}
	void Buy()
	{
		AudioManager.Instance.Play( Resources.Load("Music/sound_pub_11") as AudioClip );
		RunSdk sdk = GameObject.Find("RunSdk").GetComponent<RunSdk>();
		RunSdk.PayCallback _callback = delegate {
			// Both texts must parse as integers, or int.Parse throws inside the callback before
			// anything is saved.
			goldCount = int.Parse(gold_count_text.text) + int.Parse(gold);
			gold_count_text.Text = goldCount.ToString();
			UserProfileManager.M_bIsVip = true;  
			PlayerPrefs.SetInt("coin", goldCount);
		};
		sdk.paySingle(gold, _callback); 
	}
}
