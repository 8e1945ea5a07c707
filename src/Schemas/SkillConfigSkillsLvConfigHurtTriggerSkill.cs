/*
 * Holds the same three attributes as a continuousSkill, read from a hurtTriggerSkill element.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SkillConfigSkillsLvConfigHurtTriggerSkill
	{
		[XmlAttribute] public int mp;
		[XmlAttribute] public int publicCd;
		[XmlAttribute] public string resourceId;
	}
}
