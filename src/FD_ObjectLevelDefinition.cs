using System.Xml;

/// <summary>
/// 配置项的属性: the attributes of one entry of the forest configuration (a building's level in
/// its "level" list). A missing attribute reads as "".
/// </summary>
public class FD_ObjectLevelDefinition
{
	protected XmlElement element;

	public FD_ObjectLevelDefinition (XmlElement element)
	{
		this.element = element;
	}

	public bool HasAttribute (string name)
	{
		return element.HasAttribute (name);
	}

	public string GetAttributeValue (string name)
	{
		return element.GetAttribute (name);
	}
}
