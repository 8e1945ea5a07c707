using UnityEngine;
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
	
	/// <summary>
	/// Parameters are ordered key/value lists rather than dictionaries, so order and duplicate keys
	/// are preserved.
	/// </summary>
	public List<KeyValuePair<string, object>> source_params=new List<KeyValuePair<string, object>> ();
	public List<KeyValuePair<string, object>> effect_params=new List<KeyValuePair<string, object>> ();
	public List<KeyValuePair<string, object>> trigger_params=new List<KeyValuePair<string, object>> ();
	public List<KeyValuePair<string, object>> result_params=new List<KeyValuePair<string, object>> ();
	
	public List<KeyValuePair<float, string>> events=new List<KeyValuePair<float,string>>();
}

/// <summary>
/// One step of a skill, named by script_name with its parameters, starting at start_time (default
/// 0).
/// </summary>
public class SkillAtomTemplate
{
	public float start_time=0;

	public string name="";
	public string script_name="";
	public List<KeyValuePair<string, object>> script_params=new List<KeyValuePair<string, object>> ();
}

/// <summary>
/// A skill is an id plus its atoms, kept in list order.
/// </summary>
public class SkillTemplate
{
	public string id="";
	public List<SkillAtomTemplate> atoms=new List<SkillAtomTemplate> ();
}
