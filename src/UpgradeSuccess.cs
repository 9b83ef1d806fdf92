/*
 * Plays a success banner whose textures come from one of three arrays, chosen by the object's
 * name. Enabling starts a show phase that steps up to frame 6 with the button disabled. At frame 6
 * the button is re-enabled, the animation stops, and HideUpgradeNotStatic is scheduled 1.5 seconds
 * later. Hiding, started by that call when auto is true or by the static Hide methods, steps back
 * to frame 0 and then deactivates the object and its parent. activation, show and self are static,
 * so they are shared by every copy of the component.
 */
using UnityEngine;

public class UpgradeSuccess : MonoBehaviour {

    public Texture[] upgradeTexture;
    public Texture[] advancedTexture;
    public Texture[] buyTexture;
    public float speed;
    public UIButton button;
    private static bool activation = false; 
    private int showPage;
    private int hidePage;
    private float delta;
    public static bool auto = true;
    private static bool show = false;
    private static UpgradeSuccess self;
    void Awake()
    {
        self = this; 
        activation = false;
        show = false;
    }
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable()
    {
        activation = true;
        show = true;
        showPage = 0;
        // Hiding always starts from frame 6, wherever the show phase stopped.
        hidePage = 6;
        delta = 0;
        switch (transform.name)
        {
            case "UpGradeSuccess":
                gameObject.renderer.material.mainTexture = upgradeTexture[0];
                break;
            case "AdvancedSuccess":
                gameObject.renderer.material.mainTexture = advancedTexture[0];
                break;
            case "BuySuccess":
                gameObject.renderer.material.mainTexture = buyTexture[0];
                break;
            default:
                Debug.Log("抛异常");
                break;
        }
    }
    
	// Update is called once per frame
	void Update () {
        if (activation && show)
        {
            UpgradeSucessAnimation();
            // Every show tick sets auto back to true, so a false written while the banner is still
            // showing is overwritten.
            auto = true;
        }
        else if (activation && !show)
        {
            HideUpgradeAnimation();
        }
	}
    void UpgradeSucessAnimation()
    {
        // Each array needs entries 0 to 6; with speed 0.1, each frame change waits until delta has
        // built up more than 0.1 seconds.
        if (showPage < 6 && delta > speed)
        {
            showPage++;
            switch (transform.name)
            {
                case "UpGradeSuccess":
                    gameObject.renderer.material.mainTexture = upgradeTexture[showPage];
                    break;
                case "AdvancedSuccess":
                    gameObject.renderer.material.mainTexture = advancedTexture[showPage];
                    break;
                case "BuySuccess":
                    gameObject.renderer.material.mainTexture = buyTexture[showPage];
                    break;
                default:
                    Debug.Log("抛异常");
                    break;
            }
            delta = 0; 
        }
        else
        {
            delta += Time.deltaTime;
        }

        if (showPage == 6)
        {
            button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
            // Clearing activation halts Update until the scheduled hide sets it again; cancelling
            // first keeps only one hide pending.
            activation = false;  
            CancelInvoke("HideUpgradeNotStatic"); 
            Invoke("HideUpgradeNotStatic", 1.5f);
        } 
        else
        {
            button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
    }

    void HideUpgradeAnimation()
    {
        if (hidePage > 0 && delta > speed)
        {
            hidePage--;
            switch (transform.name)
            {
                case "UpGradeSuccess":
                    gameObject.renderer.material.mainTexture = upgradeTexture[hidePage];
                    break;
                case "AdvancedSuccess":
                    gameObject.renderer.material.mainTexture = advancedTexture[hidePage];
                    break;
                case "BuySuccess":
                    gameObject.renderer.material.mainTexture = buyTexture[hidePage];
                    break;
                default:
                    Debug.Log("抛异常");
                    break;
            }
            delta = 0;
        }
        else
        {
            delta += Time.deltaTime;
        }
        if (hidePage == 0)
        {
            button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
            activation = false;  
            // The parent is turned off too, so the enclosing panel closes along with the banner.
            transform.parent.gameObject.SetActive(false);  
            gameObject.SetActive(false); 
        } 
        else
        {
            button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
    }
    /// <summary>
    /// Starts the hide phase straight away for any caller, through the instance that last ran
    /// Awake.
    /// </summary>
    public static void HideUpgrade()
    {
        self.CancelInvoke(string.Empty);
        activation = true;
        show = false;
    }

    public static void HideUpgradeOnInvoke()
    {
        activation = true;
        show = false;
    }
    public void HideUpgradeNotStatic()
    {
        // With auto false, the scheduled hide does nothing and the banner stays on its last frame.
        if (auto)
        {
            activation = true;
            show = false;
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
            LoadResourceController.CallBack();
        }
    }
}
