/*
 * One tollgate with a string id; each stage child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class TollgateConfigTollgate
	{
		[XmlAttribute] public string id;
		[XmlElement("stage")] public TollgateConfigTollgateStage[] stage;
	}
}
