/*
 * A small state machine that holds FSMState components by name. change runs the old state's exit
 * and then the new state's enter, and update forwards each tick to the current state. States
 * receive the machine, and through it an FSMBlackboard of keyed values. FSM has no public way to
 * add states; the protected dictionary is reachable only from derived classes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FSMState : MonoBehaviour 
{
	public virtual void enter(FSM fsm)
	{
		
	}
	
	public virtual void update(FSM fsm)
	{
		
	}
	
	public virtual void exit(FSM fsm)
	{
		
	}
	
}

public class FSM 
{
	protected Dictionary<string,FSMState> states=new Dictionary<string, FSMState> ();
	
	public FSMBlackboard 	board=new FSMBlackboard();
	
	protected FSMState	currentState=null;

	public virtual void change(string name)
	{
		// An unknown name is ignored and the current state stays active with no exit call.
		// Changing to the state that is already current still runs its exit and then its enter.
		if(states.ContainsKey(name)){
			if(currentState!=null){
				currentState.exit(this);
			}
			currentState=states[name];
			currentState.enter(this);
		}
	}

	public virtual FSMState current()
	{
		return currentState;
	}
	
	public FSMState get(string name)
	{
		if(states.ContainsKey(name))
		{
			return states[name];
		}else{
			return null;
		}
	}
	
	public virtual void update()
	{
		if(currentState!=null)
		{
			currentState.update(this);
		}
	}
	
	public void stop()
	{
		if(currentState!=null){
			currentState.exit(this);
			currentState=null;
		}
	}
}

public class FSMBlackboard
{
	protected Dictionary<string,object> values=new Dictionary<string, object> ();

	public void add(string key,object param)
	{
		if(values.ContainsKey(key))
		{
			values[key] = param;
		}else{
			values.Add(key,param);
		}
	}

	public void remove(string key)
	{
		if(values.ContainsKey(key)){
			values.Remove(key);
		}
	}
	
	public void removeAll()
	{
		values.Clear();
	}
	
	public T get<T>(string key){
		
		if(values.ContainsKey(key))
		{
			// A missing key gives default(T), but a stored value of another type makes this cast
			// throw InvalidCastException.
			return (T)values[key];
		}else{
			return default(T);
		}
	}
	
}
