/*
 * One npc placement in a SceneMap. Its position and eular_x, eular_y, eular_z angles are separate
 * float attributes, 0 when absent.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SceneMapNpc
	{
		[XmlAttribute] public string id;
		[XmlAttribute] public float x;
		[XmlAttribute] public float y;
		[XmlAttribute] public float z;
		[XmlAttribute] public float eular_x;
		[XmlAttribute] public float eular_y;
		[XmlAttribute] public float eular_z;
	}
}
