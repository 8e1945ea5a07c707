/*
 * One scene element with a string id and an int copy_group attribute.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SceneConfigScene
	{
		[XmlAttribute] public string id;
		[XmlAttribute] public int copy_group;
	}
}
