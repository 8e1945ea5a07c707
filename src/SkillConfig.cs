/*
 * Reads skill definitions from an XML document into SkillTemplate objects. Each template is an id
 * with a list of timed atoms, and every atom names a script and carries its parameters as
 * key/value pairs. loadSkill replaces the whole stored list, and findSkill looks up a single skill
 * by id afterwards.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using Schemas;

public class SkillEffectTemplate
{
	public string 	name;
	public string 	prefab_name;
	public string 	source_mono_name;
	public string 	effect_mono_name;
	public string 	trigger_mono_name;
	public string 	result_mono_name;
	
	public List<KeyValuePair<string, object>> source_params=new List<KeyValuePair<string, object>> ();
	public List<KeyValuePair<string, object>> effect_params=new List<KeyValuePair<string, object>> ();
	public List<KeyValuePair<string, object>> trigger_params=new List<KeyValuePair<string, object>> ();
	public List<KeyValuePair<string, object>> result_params=new List<KeyValuePair<string, object>> ();
	
	public List<KeyValuePair<float, string>> events=new List<KeyValuePair<float,string>>();
}

public class SkillAtomTemplate
{
	public float start_time=0;

	public string name="";
	public string script_name="";
	/// <summary>
	/// A list is used instead of a dictionary, so parameters keep their source order and the same
	/// key may appear more than once.
	/// </summary>
	public List<KeyValuePair<string, object>> script_params=new List<KeyValuePair<string, object>> ();
}

public class SkillTemplate
{
	public string id="";
	public List<SkillAtomTemplate> atoms=new List<SkillAtomTemplate> ();
}

/// <summary>
/// The skills' atoms, read from skill.xml: each skill element holds atom elements with start_time,
/// name, script_name and script_params ("key=value;..." as Config.fromStromgToParams reads it).
/// </summary>
public class SkillConfig
{
	protected static List<SkillTemplate> skills=new List<SkillTemplate>();
	
	public static void loadSkill(string path)
	{
		// The old skills are cleared first, so a second call replaces the list rather than
		// appending to it. If parsing throws partway, the list is left only partly filled.
		skills.Clear();
		XmlDocument doc=Config.getLocalXmlDoc(path);
		foreach(XmlElement node in doc.DocumentElement.SelectNodes("skill")){
			SkillTemplate skill=new SkillTemplate();
			skill.id=node.GetAttribute("id");
			foreach(XmlElement atomNode in node.SelectNodes("atom")){
				SkillAtomTemplate atom=new SkillAtomTemplate();
				// Parsing with the invariant culture reads "0.5" the same way under locales that
				// use a comma as decimal separator. A missing attribute yields an empty string,
				// which float.Parse rejects with a FormatException.
				atom.start_time=float.Parse(atomNode.GetAttribute("start_time"),System.Globalization.CultureInfo.InvariantCulture);
				atom.name=atomNode.GetAttribute("name");
				atom.script_name=atomNode.GetAttribute("script_name");
				foreach(KeyValuePair<string,object> param in Config.fromStromgToParams(atomNode.GetAttribute("script_params"))){
					atom.script_params.Add(param);
				}
				skill.atoms.Add(atom);
			}
			skills.Add(skill);
		}
	}
	
	/// <summary>
	/// Null when there is no such skill.
	/// </summary>
	public static SkillTemplate findSkill(string id)
	{
		// When two skills share an id, the one loaded first is returned.
		return skills.Find(obj=>obj.id==id);
	}
}
