/*
 * One career element. PlayerControl.Start gets one by the hero's vocation and uses hp as maxhp and
 * mpMax as maxmp.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class InitConfigCareer
	{
		[XmlAttribute] public int id;
		[XmlAttribute] public string icon_name;
		[XmlAttribute] public string model_name;
		[XmlAttribute] public int hp;
		[XmlAttribute] public int mpMax;
		[XmlAttribute] public int atk;
	}
}
