/*
 * SkillDataConfig.findBySkillId matches this id exactly, then searches lvConfig by lv.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SkillConfigSkills
	{
		[XmlAttribute] public string id;
		[XmlElement("lvConfig")] public SkillConfigSkillsLvConfig[] lvConfig;
	}
}
