using UnityEngine;

/// <summary>
/// 语言管理: scene object "LanguageManager". The language itself comes from
/// UserProfileManager.getLangCode().
/// </summary>
public class LanguageManager : MonoBehaviour
{
}
