/*
 * XmlSerializer root SkillConfig, loaded by SkillDataConfig; each skills child element becomes one
 * entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SkillConfig
	{
		[XmlElement("skills")] public SkillConfigSkills[] skills;
	}
}
