/*
 * One monster entry with an int id, unlike SceneMapMonster, whose id is a string. Fields read
 * same-named attributes.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class MonsterConfigMonster
	{
		[XmlAttribute] public int id;
		[XmlAttribute] public string name;
		[XmlAttribute] public int type;
		[XmlAttribute] public string model_name;
		[XmlAttribute] public int hp;
		[XmlAttribute] public int atk;
	}
}
