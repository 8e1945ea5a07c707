using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// The level config of each skill (SkillConfig.xml): its chained steps with their mana, public
/// cooldown and atoms (resourceId into skill.xml).
/// </summary>
public class SkillDataConfig
{
	private static SkillDataConfig instance;
	private Schemas.SkillConfig config;
	
	private SkillDataConfig(){
		XmlDocument doc=Config.getLocalXmlDoc("/SkillConfig.xml");
		MemoryStream ms=new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		XmlSerializer Serializer=new XmlSerializer(typeof(Schemas.SkillConfig));
		config=Serializer.Deserialize(ms) as Schemas.SkillConfig;
	}
	
	public static SkillDataConfig getInstance(){
		if(instance==null){
			instance=new SkillDataConfig();
		}
		return instance;
	}
	
	/// <summary>
	/// Null when the skill or that level is not configured.
	/// </summary>
	public SkillConfigSkillsLvConfig findBySkillId(string skillId,int level){
		SkillConfigSkills skill=Array.Find(config.skills,obj=>obj.id==skillId);
		return skill==null ? null : Array.Find(skill.lvConfig,obj=>obj.lv==level);
	}
}
