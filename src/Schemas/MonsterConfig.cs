/*
 * XmlSerializer root MonsterConfig; each monster child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class MonsterConfig
	{
		[XmlElement("monster")] public MonsterConfigMonster[] monster;
	}
}
