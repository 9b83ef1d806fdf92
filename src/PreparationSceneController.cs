using UnityEngine;

/// <summary>
/// 准备场景: the hero's skills the research screen lists, as their level-1 Skill ids.
/// </summary>
public class PreparationSceneController : MonoBehaviour
{
	public static int[] ReturnSkill ()
	{
		return new int[] { 90002001, 90003001, 90004001, 90005001, 90006001, 90007001 };
	}
}
