/*
 * One stage with an int id; each nextId child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class TollgateConfigTollgateStage
	{
		[XmlAttribute] public int id;
		[XmlElement("nextId")] public TollgateConfigTollgateStageNextId[] nextId;
	}
}
