/*
 * XmlSerializer root SceneMap. Its settings are attributes, and the entry and copy_out points are
 * three separate floats each. Every monster and npc child fills the matching array, and tiles is
 * read as one string.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SceneMap
	{
		[XmlAttribute] public string id;
		[XmlAttribute] public int col;
		[XmlAttribute] public int row;
		[XmlAttribute] public string tiles;
		[XmlAttribute] public string model;
		[XmlAttribute] public float entry_x;
		[XmlAttribute] public float entry_y;
		[XmlAttribute] public float entry_z;
		[XmlAttribute] public float copy_out_x;
		[XmlAttribute] public float copy_out_y;
		[XmlAttribute] public float copy_out_z;
		[XmlElement("monster")] public SceneMapMonster[] monster;
		[XmlElement("npc")] public SceneMapNpc[] npc;
	}
}
