/*
 * XmlSerializer root TollgateConfig; each tollgate child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class TollgateConfig
	{
		[XmlElement("tollgate")] public TollgateConfigTollgate[] tollgate;
	}
}
