/*
 * XmlSerializer root EquipConfig; each equip child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class EquipConfig
	{
		[XmlElement("equip")] public EquipConfigEquip[] equip;
	}
}
