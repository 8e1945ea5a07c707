/*
 * One nextId element, holding only an int id attribute.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class TollgateConfigTollgateStageNextId
	{
		[XmlAttribute] public int id;
	}
}
