using UnityEngine;

public class LoseController : MonoBehaviour {

	public LoseController() {
	}

	void Start() {
		// Fades this screen in linearly when it starts.
		AnimationController.instance.ChangeAlpha(
			base.gameObject, 0f, 0.6f, 2.4f, null,
			iTween.EaseType.linear, false
		);
	}
}
