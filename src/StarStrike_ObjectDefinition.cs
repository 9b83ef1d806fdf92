using System.Collections;
using System.Xml;

/// <summary>
/// 林中建筑的定义: one node of the forest configuration, its attributes and its level lists.
/// </summary>
public class StarStrike_ObjectDefinition : FD_ObjectLevelDefinition
{
	public StarStrike_ObjectDefinition (XmlElement element) : base (element)
	{
	}

	/// <summary>
	/// The child entries named listName, in file order (entry 0 is level 1).
	/// </summary>
	public ArrayList GetLevelArray (string listName)
	{
		ArrayList levels = new ArrayList ();
		foreach (XmlElement level in element.GetElementsByTagName (listName)) {
			levels.Add (new FD_ObjectLevelDefinition (level));
		}
		return levels;
	}
}
