using UnityEngine;
using System.Collections.Generic;

public class SkillSequenceAction : MonoBehaviour {
	public string key;
	public string next_skill;
	public string next_key;
	public string skill_id;
	public int step;
	public float public_cd;
	public List<SkillAtomTemplate> atoms;
	public SkillTemplate[] steps;
	
	public void useNext(){
	}
	
	public void enable(){
	}
}
