/*
 * One copy element. Each field reads its same-named attribute, and absent ones stay 0 or null.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class CopyConfigCopy
	{
		[XmlAttribute] public int id;
		[XmlAttribute] public int group_id;
		[XmlAttribute] public int list_num;
		[XmlAttribute] public string name;
		[XmlAttribute] public int next_copy;
	}
}
