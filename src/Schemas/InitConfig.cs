/*
 * XmlSerializer root InitConfig; each career child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class InitConfig
	{
		[XmlElement("career")] public InitConfigCareer[] career;
	}
}
