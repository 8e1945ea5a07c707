/*
 * XmlSerializer root NpcConfig; each npc child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class NpcConfig
	{
		[XmlElement("npc")] public NpcConfigNpc[] npc;
	}
}
