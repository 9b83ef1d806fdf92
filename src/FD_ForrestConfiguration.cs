using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// 林中各个建筑的配置: scene object "ForrestConfiguration". Reads Resources/ForrestConfiguration
/// (one element per node, named by its "name" attribute, in display order).
/// </summary>
public class FD_ForrestConfiguration : MonoBehaviour
{
	private XmlDocument config;

	private XmlElement Root ()
	{
		// Read from Resources on the first call.
		if (config == null) {
			config = new XmlDocument ();
			config.LoadXml (Resources.Load<TextAsset> ("ForrestConfiguration").text);
		}
		return config.DocumentElement;
	}

	public ArrayList GetForrestArray ()
	{
		ArrayList nodes = new ArrayList ();
		foreach (XmlElement node in Root ().ChildNodes) {
			nodes.Add (node.GetAttribute ("name"));
		}
		return nodes;
	}

	public StarStrike_ObjectDefinition GetDefinition (string name)
	{
		foreach (XmlElement node in Root ().ChildNodes) {
			if (node.GetAttribute ("name") == name) {
				return new StarStrike_ObjectDefinition (node);
			}
		}
		return null;
	}
}
