using UnityEngine;

public class LoseController : MonoBehaviour {

	public LoseController() {
	}

	void Start() {
		// Fades this screen out after 2.4 s; then the loss is recorded and the game goes back to the hub.
		AnimationController.instance.ChangeAlpha(
			base.gameObject, 0f, 0.6f, 2.4f, BackToHub,
			iTween.EaseType.linear, false
		);
	}

	void BackToHub() {
		UserProfileManager.SetLose(1);
		int level = int.Parse(GameObject.Find("UserProfile").GetComponent<UserProfileManager>().getGameID());
		PlayerPrefs.SetInt("BattleType", (int)(ConfigData.ConfigDataID.normalIdList.Contains(level) ? EnumController.BattleType.Normal : EnumController.BattleType.Boss));
		GameObject.Find("LvlManager").GetComponent<LoadingManager>().setSceneId("FD_ChooseLevel");
		Application.LoadLevel("Loading");
	}
}
