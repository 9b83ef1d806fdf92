/*
 * Both methods ignore their text and parent and call a LoadResourceController display method.
 */
using UnityEngine;

public class OpenDialog {

	public static void OpenByText(string text,Transform parent)
	{
		LoadResourceController.ShowHaveFullText();
	}
	
	public static void OpenBySkill(string text,Transform parent)
	{
		LoadResourceController.ShowHaveFullWithSkillText();
	}
}
