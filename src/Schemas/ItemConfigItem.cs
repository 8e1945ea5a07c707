/*
 * One item element. All six fields come from same-named attributes, and absent numbers read as 0.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class ItemConfigItem
	{
		[XmlAttribute] public int type;
		[XmlAttribute] public int gold;
		[XmlAttribute] public string name;
		[XmlAttribute] public string remark;
		[XmlAttribute] public int icon;
		[XmlAttribute] public int value;
	}
}
