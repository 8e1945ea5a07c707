using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Plays a skill on the hero: the atoms of its current step, each at its start_time. An atom's
/// script_name names a component type; its params set that component's public fields before its
/// enable(), or are the arguments of the type's static prepare where it has one. Its name names the
/// object it runs on, the hero when empty. The hero cannot start another skill until public_cd has
/// passed; when the step's atoms are done, a step asked for with useNext follows, else a queued
/// next_skill starts, else the sequence removes itself.
/// </summary>
public class SkillSequenceAction : MonoBehaviour {
	public string key;
	public string next_skill;
	public string next_key;
	public string skill_id;
	public int step;
	public float public_cd;
	public List<SkillAtomTemplate> atoms;
	public SkillTemplate[] steps;
	
	protected bool chained=false;
	protected float step_start;
	protected int started;
	protected List<Component> added=new List<Component>();
	
	public void enable(){
		play();
	}
	
	/// <summary>
	/// The next step of the chain follows this one, if there is one.
	/// </summary>
	public void useNext(){
		if(step<steps.Length-1){
			chained=true;
		}
	}
	
	void play(){
		atoms.Sort((a,b)=>a.start_time.CompareTo(b.start_time));
		step_start=Time.time;
		started=0;
		chained=false;
		GetComponent<InputPad>().canUseSkill=false;
		CancelInvoke("freeSkill");
		Invoke("freeSkill",public_cd);
	}
	
	void freeSkill(){
		GetComponent<InputPad>().canUseSkill=true;
	}
	
	void Update(){
		while(started<atoms.Count && Time.time-step_start>=atoms[started].start_time){
			runAtom(atoms[started++]);
		}
		if(started<atoms.Count || GetComponent<BaseSkillAction>()!=null){
			return;
		}
		if(chained){
			step++;
			atoms=new List<SkillAtomTemplate>(steps[step].atoms);
			play();
		}else if(!string.IsNullOrEmpty(next_skill)){
			InputPad pad=GetComponent<InputPad>();
			DestroyImmediate(this);
			pad.actionAttack(next_skill,next_key);
		}else{
			Destroy(this);
		}
	}
	
	void OnDestroy(){
		InputPad pad=GetComponent<InputPad>();
		if(pad!=null){
			pad.canUseSkill=true;
		}
	}
	
	void runAtom(SkillAtomTemplate atom){
		Type type=Type.GetType(atom.script_name);
		MethodInfo prepare=type.GetMethod("prepare",BindingFlags.Public|BindingFlags.Static);
		if(prepare!=null){
			ParameterInfo[] parameters=prepare.GetParameters();
			object[] args=new object[parameters.Length];
			for(int i=0;i<parameters.Length;i++){
				args[i]=convert(param(atom,parameters[i].Name),parameters[i].ParameterType);
			}
			prepare.Invoke(null,args);
			return;
		}
		GameObject target=string.IsNullOrEmpty(atom.name) ? gameObject : GameObject.Find(atom.name);
		// An atom component that an earlier use left behind (some never remove themselves) goes first.
		Component old=target.GetComponent(type);
		if(old!=null && !added.Contains(old)){
			DestroyImmediate(old);
		}
		Component action=target.AddComponent(type);
		added.Add(action);
		foreach(KeyValuePair<string,object> p in atom.script_params){
			FieldInfo field=type.GetField(p.Key);
			field.SetValue(action,convert(p.Value,field.FieldType));
		}
		type.GetMethod("enable").Invoke(action,null);
	}
	
	static object param(SkillAtomTemplate atom,string name){
		return atom.script_params.Find(p=>p.Key==name).Value;
	}
	
	/// <summary>
	/// A curve is written as keys "time:value,time:value".
	/// </summary>
	static object convert(object value,Type type){
		if(type!=typeof(AnimationCurve)){
			return Convert.ChangeType(value,type,System.Globalization.CultureInfo.InvariantCulture);
		}
		List<Keyframe> keys=new List<Keyframe>();
		foreach(string key in value.ToString().Split(',')){
			string[] p=key.Split(':');
			keys.Add(new Keyframe(float.Parse(p[0]),float.Parse(p[1])));
		}
		return new AnimationCurve(keys.ToArray());
	}
}
