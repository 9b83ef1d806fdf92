/*
 * Holds settable properties for one entry: its id, the next id, scene and character positions,
 * character name, picture id and talk text.
 */
using UnityEngine;

public class PlotMessage {

	public int ID {
		get;
		set;
	}

	public int NextID {
		get;
		set;
	}

	public int ScenePos {
		get;
		set;
	}

	public string CharacterName {
		get;
		set;
	}

	public int CharacterPicID {
		get;
		set;
	}

	public int CharacterPos {
		get;
		set;
	}

	public string CharacterTalk {
		get;
		set;
	}

	public override string ToString()
	{
		// ToString leaves out ID and prints the other six properties in declaration order.
		return string.Format("NextID = {0}, ScenePos = {1}, CharacterName = {2}, CharacterPicID = {3}, CharacterPos = {4}, CharacterTalk = {5}", NextID, ScenePos, CharacterName, CharacterPicID, CharacterPos, CharacterTalk);
	}


}
