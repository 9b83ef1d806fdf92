using UnityEngine;
using System.Collections;

public class EffectController {

	/// <summary>
	/// The factor is fixed from the first frame's deltaTime, so each frame covers the same share of
	/// the remaining gap. With speed 5 and deltaTime 0.02, that share is 0.1.
	/// </summary>
	public static IEnumerator OpenWin(Transform tran, Vector3 startScale, Vector3 endScale, float speed = 1) {
		float step = speed * Time.deltaTime;
		// Scale is set before activation, so the window first appears at startScale.
		tran.localScale = startScale;
		tran.gameObject.SetActive(true);
		// The loop checks only x, so y and z stop whenever x does. Lerping by a share of the gap
		// never quite arrives, so it stops 0.001 short and snaps to endScale.
		while(tran.localScale.x < endScale.x - 0.001f) {
			tran.localScale = new Vector3(Mathf.Lerp(tran.localScale.x, endScale.x, step), 
				                             Mathf.Lerp(tran.localScale.y, endScale.y, step), 
				                             Mathf.Lerp(tran.localScale.z, endScale.z, step));
			yield return 0;
		}
		tran.localScale = endScale;
	}

	public static IEnumerator CloseWin(Transform tran, Vector3 startScale, Vector3 endScale, float speed = 1) {
		float step = speed * Time.deltaTime;
		// Scale snaps to startScale first, and the object is deactivated only after the loop ends.
		tran.localScale = startScale;
		// Closing shrinks, so x falls to endScale; it stops 0.001 short and snaps, as OpenWin does.
		while (tran.localScale.x > endScale.x + 0.001f) {
			tran.localScale = new Vector3(Mathf.Lerp(tran.localScale.x, endScale.x, step), 
				                             Mathf.Lerp(tran.localScale.y, endScale.y, step), 
				                             Mathf.Lerp(tran.localScale.z, endScale.z, step));
			yield return 0;
		}
		tran.localScale = endScale;
		tran.gameObject.SetActive(false);
	}
}
