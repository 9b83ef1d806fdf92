/*
 * Drives the title screen: Awake fills in the version label, and Start looks up the user profile
 * and picks a random role id. A left mouse click calls the start handler, and only the first
 * handled click does any work. That click chooses the next scene from the game level, loads
 * resources, and plays the loading audio stored for the picked role. It then waits
 * MusicPlayer.shichang seconds before opening the Loading scene.
 */
using UnityEngine;

public class FD_TitleController : MonoBehaviour {
    
    public UIButton start;
    public SpriteText version;
    private UserProfileManager userProfile;

    /// <summary>
    /// Set after the first handled click so later clicks do nothing; nothing in this class resets
    /// it.
    /// </summary>
    public bool isClick;

    public MusicPlayer music;

    public int[] roleId;
    private int id;

	#region Update
	void Awake () {
        version.Text = "0.2.5";
	}
    
    void Update() {
        // Any left-click anywhere on screen starts the game, not only a press on the start button.
        if (Input.GetMouseButtonDown(0)) {
            OnStartBtnClick(null);
        }
    }
	#endregion

	#region Start
	void Start()
    {
        userProfile = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();

        // The integer Range excludes its maximum, so pick runs from 0 to Length. With 3 roles, each
        // of the 4 outcomes has a 1/4 chance. An empty array always gives 1000000.
        int pick = Random.Range(0, roleId.Length + 1);
        if (pick == roleId.Length)
        {
            id = 1000000;
        }
        else {
            for (int j = 0; j < roleId.Length; j++) {
                if (pick == j) {
                    id = roleId[j];
                    break;
                }
            }
        }
    }
	#endregion

	#region Input events
	private void OnStartBtnClick(IUIObject obj)
    {
        if (!isClick)
        {
            RunSdk sdk = GameObject.Find("RunSdk").GetComponent<RunSdk>();
            sdk.showFloatView();
            LoadingManager loadingManager = GameObject.Find("LvlManager").GetComponent<LoadingManager>();
            if (userProfile.getGameLevel() == 1)
            {
                loadingManager.setSceneId("Mini_Game");
            }
            else
            {
                loadingManager.setSceneId("FD_ChooseLevel");
            }

            UserFile.LoadPartialResource();
            // int.Parse throws if the stored value is null or not a whole number, which skips the
            // rest of the handler and leaves isClick false.
            int loadId = int.Parse(UserFile.Instance.ReadString(id.ToString(), "LoadingAudioId", UserFile.Instance.m_hasRoleDicContent));
            music.Play(loadId, false, 1);
            isClick = true;
            UserFile.LoadAllResource();
            // LoadNext runs only after this delay, so the Loading scene opens once
            // MusicPlayer.shichang seconds have passed.
            Invoke("LoadNext", MusicPlayer.shichang);
        }
    }
    #endregion
    private void LoadNext() {
        Application.LoadLevel("Loading");
    }
}
