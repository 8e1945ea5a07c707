/*
 * One level of a skill, matched on lv. Its continuousSkill and hurtTriggerSkill children fill two
 * separate arrays.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SkillConfigSkillsLvConfig
	{
		[XmlAttribute] public int lv;
		[XmlElement("continuousSkill")] public SkillConfigSkillsLvConfigContinuousSkill[] continuousSkill;
		[XmlElement("hurtTriggerSkill")] public SkillConfigSkillsLvConfigHurtTriggerSkill[] hurtTriggerSkill;
	}
}
