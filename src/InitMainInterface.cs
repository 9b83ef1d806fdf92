/*
 * Keeps the main screen in step with saved state every frame: coin and ice-cream counts come from
 * PlayerPrefs, and the VIP flag picks the badge texture and which mop-up panel shows. The first
 * frame that sees VIP while "BecomeVip" is 0 grants one extra mop-up on the level MapInit reports
 * as clicked. Awake seeds missing keys and replays the badge animation every five seconds, and
 * clicks are raycast to choose a sound.
 */
using UnityEngine;

public class InitMainInterface : MonoBehaviour {

    public SpriteText gold_count_text;
    public SpriteText iceCream_text;
	public Transform vip;
	public Transform vipAnimation;
    public GameObject mopUpIsVip;
    public GameObject mopUpNotVip;
    private RefreshChances refresh;
    public SpriteText mopUpIsVipText;
    public SpriteText mopUpNotVipText;
	Texture[] vipArray;
    public GameObject chioceMode;
    public GameObject mainResearch;
	// Use this for initialization
	void Awake () {
        refresh = new RefreshChances(); 
		// Index 0 holds the VIP badge and index 1 the not-VIP badge; UpdateGold picks between
		// them.
		vipArray = new Texture[2];
		vipArray[0] = Resources.Load("Images/vip") as Texture ;
		vipArray[1] = Resources.Load("Images/notVip") as Texture ;
        if (!PlayerPrefs.HasKey("M_bIsVip"))
        {
		    PlayerPrefs.SetInt("M_bIsVip" , 0);
        }
        if (!PlayerPrefs.HasKey("IceCream"))
        {
            PlayerPrefs.SetInt("IceCream", UsePowerNS.UserPower.defaultVal);
        }

        InvokeRepeating("Flicker" , 5f , 5f );
	}
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		UpdateGold();
		if(Input.GetMouseButtonDown(0))
		{
			RayDetection();
		}
	}
	void FixedUpdate()
	{

	}
   
	void UpdateGold()
	{
		gold_count_text.Text = PlayerPrefs.GetInt("coin").ToString();
		// Shown as, for example, "37/100"; the cap is fixed text here.
		iceCream_text.Text = PlayerPrefs.GetInt("IceCream").ToString() + "/100";
		bool bIsVip = UserProfileManager.M_bIsVip;
		if(!bIsVip)
		{	
			vip.renderer.material.mainTexture = vipArray[1];
			vip.collider.enabled = true;
            mopUpIsVip.SetActive(false);
            mopUpNotVip.SetActive(true);
		}
		else if(bIsVip)
		{   
            // The "BecomeVip" key makes the bonus one-time: once set to 1, later frames skip it,
            // and a missing key reads as 0.
            if (PlayerPrefs.GetInt("BecomeVip") == 0)
            {
                PlayerPrefs.SetInt("BecomeVip", 1);
                if (MapInit.ReturnClickedButton() != null)
                {
                    // The clicked button's name is parsed as the level number, so a button named
                    // "12" adds one to level 12's mop-up count, which both labels then display.
                    int mopUpTimes = refresh.GetMopUpTimes(int.Parse(MapInit.ReturnClickedButton().transform.name));
                    refresh.SaveNormalLevelChance(MapInit.ReturnClickedButton().transform.name, ++mopUpTimes);
                    mopUpIsVipText.Text = refresh.GetMopUpTimes(int.Parse(MapInit.ReturnClickedButton().transform.name)).ToString();
                    mopUpNotVipText.Text = refresh.GetMopUpTimes(int.Parse(MapInit.ReturnClickedButton().transform.name)).ToString();
                }
            }
			vip.renderer.material.mainTexture = vipArray[0];
			vip.collider.enabled = false;
            mopUpIsVip.SetActive(true);
            mopUpNotVip.SetActive(false);
		}
	}
	void Flicker()
	{
		vipAnimation.transform.GetComponent<Animator>().Play(0);
	}
	void RayDetection()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		Physics.Raycast(ray,out hit);
		// A miss leaves hit.transform null, which counts as a background click; with both panels
		// hidden this returns early, so a miss never also plays the world-map sound.
		if(hit.transform == null || hit.transform.tag == "Background")
		{
            if (!chioceMode.activeSelf && !mainResearch.activeSelf)
            {
                AudioManager.Instance.Play(Resources.Load("Music/sound_pub_1") as AudioClip);
                return;
            }
		}
		if (hit.transform == null || hit.transform.tag == "WorldMap")
        {
            if (!chioceMode.activeSelf && !mainResearch.activeSelf)
            {   
                AudioManager.Instance.Play(Resources.Load("Music/sound_pub_3") as AudioClip);
            }
		}
	}
}
