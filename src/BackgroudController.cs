using UnityEngine;

/// <summary>
/// Closes a window when its background button is pressed.
/// </summary>
public class BackgroudController : MonoBehaviour {


	public UIButton bgBtn;
	public UIPanel showWin;
	// Use this for initialization
	void Start () {
		bgBtn.SetValueChangedDelegate(OnBtnClick);
		}
	public void OnBtnClick(IUIObject obj){
		// Destroys the window's GameObject, and with it the panel and its visuals.
		Destroy(showWin.gameObject);
	}
}
