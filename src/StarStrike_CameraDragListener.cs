using UnityEngine;

/// <summary>
/// The limits of the battle camera's drag: its leftmost and rightmost local positions (FollowTransform keeps x in
/// -55.66 .. 49). Dialog moves the right limit to the plot's scene.
/// </summary>
public class StarStrike_CameraDragListener : MonoBehaviour
{
    public static Vector3 LEFTMOST_POSITION = new Vector3(-55.6f, 7.22f, -2);
    public static Vector3 RIGHTMOST_POSITION = new Vector3(49f, 7.22f, -2);
}
