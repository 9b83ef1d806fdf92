using UnityEngine;

/// <summary>
/// The floating score text maker's component, on the object beside StarStrike_UnitScoreListener.
/// </summary>
public class StarStrike_ImageTextFactory : MonoBehaviour
{
}
