using UnityEngine;

/// <summary>
/// 缩放渐显: the pop-in of lock/unlock overlays. The object starts at scale (v.x, v.y) and
/// transparent, then grows back to restScale while it fades in.
/// </summary>
public static class ScaleTransparentController
{
    private static float time = 0.3f;

    public static void DoScaleTransparent(GameObject obj, float delay, Vector2 startScale, Vector3 restScale)
    {
        obj.transform.localScale = new Vector3(startScale.x, startScale.y, restScale.z);
        if (obj.renderer != null)
        {
            Color color = obj.renderer.material.color;
            obj.renderer.material.color = new Color(color.r, color.g, color.b, 0);
        }
        AnimationController.instance.DoScaleTo(obj, restScale, time, delay, null, iTween.EaseType.easeOutBack);
        AnimationController.instance.ChangeAlpha(obj, 1f, time, delay);
    }
}
