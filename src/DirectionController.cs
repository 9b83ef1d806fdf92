/*
 * Cycles four direction objects so one at a time is shown. OnEnable makes Direction1 opaque and
 * the other three transparent and resets the timer. FixedUpdate then gathers time and, every 0.1
 * seconds, advances an index that SetToVisible uses to fade all four out and the chosen one in.
 * The shown order is Direction2, 3, 4, 1 and so on, because the index is incremented before each
 * display.
 */
using UnityEngine;

/// <summary>
/// 方向控制器
/// </summary>
public class DirectionController : MonoBehaviour
{
    public GameObject Direction1;
    public GameObject Direction2;
    public GameObject Direction3;
    public GameObject Direction4;
    /// <summary>
    /// Which of the four objects is currently shown, kept in 0 to 3.
    /// </summary>
    private int index = 0; 
    /// <summary>
    /// Time gathered since the last step.
    /// </summary>
    private float sumTime = 0;
    private float maxTime = 0.1f;
    private float fadeToSpeed = 1000;

    void OnEnable()
    {
        // Alpha is set directly rather than faded, so every enable starts from the same state,
        // with only Direction1 visible.
        Direction1.renderer.material.color = new Color(Direction1.renderer.material.color.r,
                                                    Direction1.renderer.material.color.g,
                                                    Direction1.renderer.material.color.b,
                                                    1);
        Direction2.renderer.material.color = new Color(Direction2.renderer.material.color.r,
                                                    Direction2.renderer.material.color.g,
                                                    Direction2.renderer.material.color.b, 
                                                    0);
        Direction3.renderer.material.color = new Color(Direction3.renderer.material.color.r,
                                                    Direction3.renderer.material.color.g,
                                                    Direction3.renderer.material.color.b, 
                                                    0);
        Direction4.renderer.material.color = new Color(Direction4.renderer.material.color.r,
                                                    Direction4.renderer.material.color.g,
                                                    Direction4.renderer.material.color.b, 
                                                    0);
        sumTime = 0;
        index = 0;
    }

    void FixedUpdate()
    {
        // sumTime is reset to 0 rather than reduced by maxTime, so leftover time is dropped and
        // each step takes at least 0.1 seconds.
        sumTime += Time.deltaTime;
        if (sumTime > maxTime)
        {
            sumTime = 0;
            index++;
            // Wraps back to the start, e.g. index 3 becomes 4 % 4 = 0, showing Direction1 again.
            index = index % 4;
            SetToVisible(index);
        }
    }

    public void SetToVisible(int index)
    {
        // All four are faded out first and the chosen one is then faded back in; an index outside
        // 0 to 3 leaves all four fading out.
        Direction1.FadeTo(0, fadeToSpeed);
        Direction2.FadeTo(0, fadeToSpeed);
        Direction3.FadeTo(0, fadeToSpeed);
        Direction4.FadeTo(0, fadeToSpeed);
        switch (index)
        {
            case 0:
                Direction1.FadeTo(1, fadeToSpeed);
                break;
            case 1:
                Direction2.FadeTo(1, fadeToSpeed);
                break;
            case 2:
                Direction3.FadeTo(1, fadeToSpeed);
                break;
            case 3:
                Direction4.FadeTo(1, fadeToSpeed);
                break;
            default:
                break;
        }
    }
}
