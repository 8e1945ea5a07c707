/*
 * XmlSerializer root ItemConfig; each item child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class ItemConfig
	{
		[XmlElement("item")] public ItemConfigItem[] item;
	}
}
