/*
 * One equip element read from same-named attributes. Its id is a string, and the other numbers are
 * ints.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class EquipConfigEquip
	{
		[XmlAttribute] public string id;
		[XmlAttribute] public int career;
		[XmlAttribute] public int type;
		[XmlAttribute] public string name;
		[XmlAttribute] public int gold;
		[XmlAttribute] public string remark;
	}
}
