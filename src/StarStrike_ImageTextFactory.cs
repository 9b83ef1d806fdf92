using UnityEngine;

/// <summary>
/// Floating score text maker that sits beside StarStrike_UnitScoreListener; nothing asks it for
/// text yet.
/// </summary>
public class StarStrike_ImageTextFactory : MonoBehaviour
{
}
