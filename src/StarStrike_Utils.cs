using UnityEngine;

public static class StarStrike_Utils
{
    /// <summary>
    /// The component on start or on the nearest parent that has one; null when none does.
    /// </summary>
    public static T FindComponentThroughParent<T>(Transform start) where T : Component
    {
        for (Transform t = start; t != null; t = t.parent)
        {
            T component = t.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }
}
