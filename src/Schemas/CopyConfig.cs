/*
 * XmlSerializer root CopyConfig; each copy child element fills one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class CopyConfig
	{
		[XmlElement("copy")] public CopyConfigCopy[] copy;
	}
}
