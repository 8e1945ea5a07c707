/*
 * One npc entry with an int id, unlike SceneMapNpc's string id. Fields read same-named attributes.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class NpcConfigNpc
	{
		[XmlAttribute] public int id;
		[XmlAttribute] public string name;
		[XmlAttribute] public string model_name;
		[XmlAttribute] public int npc_type;
		[XmlAttribute] public string words;
	}
}
