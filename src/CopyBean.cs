/*
 * Holds a stage id and how many times it was played, each read and written through a getter/setter
 * pair.
 */
using UnityEngine;

public class CopyBean {
	public CopyBean () {}
	
	private string id;
	
	public void setId (string id) {
		this.id = id;
	}
	
	public string getId () {
		return this.id;
	}
	
	private int times;
	
	public void setTimes (int times) {
		this.times = times;
	}
	
	public int getTimes () {
		return this.times;
	}
}
