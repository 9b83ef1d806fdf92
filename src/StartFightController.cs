/*
 * Plays a two-stage intro banner. A "fight" group drops and punches, then shrinks away, and a
 * "start" group pops in, fades and grows. After that the game state switches to in-game, and a
 * tutorial overlay may appear. Enabling the object raises a flag that LateUpdate consumes, so one
 * full sequence runs per enable. Each stage is chained through AnimationController completion
 * callbacks, not frame counts.
 */
using System.Security.Cryptography;
using UnityEngine;

public class StartFightController : MonoBehaviour
{
    public Transform fightTxt;
    private float time = 0.5f;
    public Transform leftTop;
    public Transform leftMid;
    public Transform rightTop;
    public Transform rightMid;

    public Transform startTxt;
    public Transform left1;

    public Transform right1;
    public Transform right2;

    public Transform top;
    public Transform bottom;

    iTween.EaseType type = iTween.EaseType.linear;
    iTween.EaseType type2 = iTween.EaseType.linear;
    public GameObject fight;
    public GameObject start;
    float gap = 500f;
    float delay = 0f;
    private bool startMove;

    /// <summary>
    /// OnEnable raises a flag, so the animation runs once per enable, and shows "fight" with "start"
    /// hidden: Start runs only once, and a run ends with both hidden.
    /// </summary>
    void OnEnable()
    {
        startMove = true;
        fight.SetActive(true);
        start.SetActive(false);
    }
    void Start()
    {
        fight.SetActive(true);
        start.SetActive(false);
    }
    void LateUpdate()
    {
        if (startMove)
        {
            startMove = false;
            DoTranslate();
        }
    }

    private void DoTranslate()
    {
        Vector3 tempScale = new Vector3(0.14f, 0.14f, 0f);
        // Moves the fight group toward a point 1000 units lower on y than its current local
        // position, over 0.3 s.
        AnimationController.instance.DoTranslate(fight, new Vector3(fight.transform.localPosition.x, (fight.transform.localPosition.y - 1000), fight.transform.localPosition.z), 0.3f, 0f, null, iTween.EaseType.easeOutQuad);
        AnimationController.instance.DoPunchScale(fightTxt.gameObject, new Vector3(0f, 0.25f, 0f), 0.65f, 0.225f, null, iTween.EaseType.easeOutBounce);

        // Each corner piece runs DoScale with a zero vector over 0.3 s, right pieces after 0.15 s
        // and left after 0.2 s, and gets its bounce punch only in its completion callback, which
        // staggers the pops.
        AnimationController.instance.DoScale(rightMid.gameObject, Vector3.zero, 0.3f, 0.15f, delegate
        {
            AnimationController.instance.DoPunchScale(rightMid.gameObject, new Vector3(0.15f, 0.25f, 0f), 0.55f, 0f, null, iTween.EaseType.easeOutBounce);
        });
        AnimationController.instance.DoScale(leftMid.gameObject, Vector3.zero, 0.3f, 0.2f, delegate
        {
            AnimationController.instance.DoPunchScale(leftMid.gameObject, new Vector3(0.15f, 0.25f, 0f), 0.55f, 0f, null, iTween.EaseType.easeOutBounce);
        });
        AnimationController.instance.DoScale(leftTop.gameObject, Vector3.zero, 0.3f, 0.2f, delegate
        {
            AnimationController.instance.DoPunchScale(leftTop.gameObject, new Vector3(0.15f, 0.25f, 0f), 0.55f, 0f, null, iTween.EaseType.easeOutBounce);
        });
        AnimationController.instance.DoScale(rightTop.gameObject, Vector3.zero, 0.3f, 0.15f, delegate
        {
            AnimationController.instance.DoPunchScale(rightTop.gameObject, new Vector3(0.15f, 0.25f, 0f), 0.55f, 0f, null, iTween.EaseType.easeOutBounce);
        });

        // The scale is captured before the shrink so the callback can restore it; otherwise the
        // next enable would begin from the 0.2 scale.
        Vector3 scale = fight.transform.localScale;
        // After a 1.5 s delay the group shrinks to 0.2 over time (0.5 s) with easeInCubic, so the
        // start stage begins about 2 s after enabling.
        AnimationController.instance.DoScaleTo(fight, new Vector3(0.2f, 0.2f, fight.transform.localScale.z), time, 1.5f,
        delegate
        {
            fight.SetActive(false);
            fight.transform.localScale = scale;
            start.SetActive(true);
            tempScale = new Vector3(0.2f, 0.2f, 0f);
            // The six start pieces use the same DoScale-then-punch pattern, with delays of 0,
            // 0.15, 0, 0.2, 0.25 and 0.25 s.
            AnimationController.instance.DoScale(startTxt.gameObject, new Vector3(0.1f, 0.1f, start.transform.localScale.z), 0.25f, 0f, delegate
            {
                AnimationController.instance.DoPunchScale(startTxt.gameObject, new Vector3(0.25f, 0.25f, 0f), 0.45f, 0f, null, iTween.EaseType.easeOutBounce);
            });
            AnimationController.instance.DoScale(left1.gameObject, new Vector3(0.1f, 0.1f, start.transform.localScale.z), 0.25f, 0.15f, delegate
            {
                AnimationController.instance.DoPunchScale(left1.gameObject, new Vector3(0.25f, 0.25f, 0f), 0.45f, 0f, null, iTween.EaseType.easeOutBounce);
            });
            AnimationController.instance.DoScale(right1.gameObject, new Vector3(0.1f, 0.1f, start.transform.localScale.z), 0.25f, 0f, delegate
            {
                AnimationController.instance.DoPunchScale(right1.gameObject, new Vector3(0.25f, 0.25f, 0f), 0.45f, 0f, null, iTween.EaseType.easeOutBounce);
            });
            AnimationController.instance.DoScale(right2.gameObject, new Vector3(0.1f, 0.1f, start.transform.localScale.z), 0.25f, 0.2f, delegate
            {
                AnimationController.instance.DoPunchScale(right2.gameObject, new Vector3(0.25f, 0.25f, 0f), 0.45f, 0f, null, iTween.EaseType.easeOutBounce);
            });
            AnimationController.instance.DoScale(top.gameObject, new Vector3(0.1f, 0.1f, start.transform.localScale.z), 0.25f, 0.25f, delegate
            {
                AnimationController.instance.DoPunchScale(top.gameObject, new Vector3(0.25f, 0.25f, 0f), 0.45f, 0f, null, iTween.EaseType.easeOutBounce);
            });
            AnimationController.instance.DoScale(bottom.gameObject, new Vector3(0.1f, 0.1f, start.transform.localScale.z), 0.25f, 0.25f, delegate
            {
                AnimationController.instance.DoPunchScale(bottom.gameObject, new Vector3(0.25f, 0.25f, 0f), 0.45f, 0f, null, iTween.EaseType.easeOutBounce);
            });
            // The fade and the growth to 1.3 both begin time + 0.8 = 1.3 s into the start stage
            // and last 0.5 s; only the fade carries the callback that ends the sequence.
            AnimationController.instance.ChangeAlpha(start, 0, time, time + 0.8f, () => {
                start.SetActive(false);
                Transform t = start.transform.GetChild(0).GetChild(0);
                // IN_GAME is pushed only here, once the banner has faded out.
                StarStrike_StartLevelPrompt.instance.gameStateManager.Push(StarStrike_GameState.IN_GAME);
                // Sets the grandchild's alpha back to 1 while keeping its RGB, and returns the
                // group's scale from 1.3 to 1, so the next run shows it opaque at normal size.
                t.renderer.sharedMaterial.color = new Color(t.renderer.material.color.r, t.renderer.material.color.g, t.renderer.material.color.b, 1f);
                start.transform.localScale = new Vector3(1f, 1f, start.transform.localScale.z);
                // Invoke counts scaled time, so Guide runs 0.1 s later only while timeScale is
                // nonzero.
                Invoke("Guide", 0.1f);

            });
            AnimationController.instance.DoScaleTo(start, new Vector3(1.3f, 1.3f, 1.3f), time, time + 0.8f);
        }, iTween.EaseType.easeInCubic);
    }

    /// <summary>
    /// Shows a tutorial overlay only when the current guide step and the gameID stored in
    /// PlayerPrefs both match one of two pairs.
    /// </summary>
    void Guide()
    {
        if (GuideInstance.Instance.GetGuideStep() == 1 && PlayerPrefs.GetString("gameID") == "2001001")
        {
            StarStrike_StartLevelPrompt.instance.Guide.SetActive(true);
        }
        if (GuideInstance.Instance.GetGuideStep() == 4 && PlayerPrefs.GetString("gameID") == "2001003")
        {
            // Freezing timeScale pauses gameplay behind the step-4 overlay, and the guide
            // singleton's DontStopBackMusic is set at the same time.
            Time.timeScale = 0f;
            GuideInstance.Instance.DontStopBackMusic = true;
            StarStrike_StartLevelPrompt.instance.Guide4.SetActive(true);
        }
    }
}
