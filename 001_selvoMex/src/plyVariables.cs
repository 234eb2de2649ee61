/*
 * Keeps named variables as a serialized list of defaults plus a runtime dictionary keyed by name.
 * Every accessor first calls CheckCache, which once adds each stored entry's Copy() to the
 * dictionary. If InitRuntime has run, the stored list is then dropped while the application is
 * playing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace selvoMex
{

[Serializable]
public class plyVariables
{
	/// <summary>
	/// Becomes null once copied during play with canClearDefs set; a later InitRuntime then leaves
	/// vars untouched.
	/// </summary>
	[SerializeField]
	List<plyVar> storedVars = new List<plyVar>();
	[NonSerialized]
	Dictionary<string, plyVar> vars = new Dictionary<string, plyVar>();

	[NonSerialized]
	bool didInitRuntime = false;

	/// <summary>
	/// Set only by InitRuntime, so defaults are never discarded when CheckCache runs without it.
	/// </summary>
	[NonSerialized]
	bool canClearDefs;

	public void InitRuntime()
	{
		didInitRuntime = false;
		canClearDefs = true;
		// Resetting the flag forces the stored defaults to be copied again; the lookup is emptied
		// first so those names are added fresh.
		if(storedVars != null)
			vars.Clear();
		CheckCache();
	}

	public ICollection<string> VariableNames
	{
		get
		{
			CheckCache();
			return vars.Keys;
		}
	}

	public ICollection Variables
	{
		get
		{
			CheckCache();
			return vars.Values;
		}
	}

	public bool HasVariable(string name)
	{
		CheckCache();
		return vars.ContainsKey(name);
	}

	public plyVar SetVariableValue(string name, object value)
	{
		CheckCache();
		
		if(vars.ContainsKey(name))
			vars[name].SetValue(value);
		else
			vars.Add(name, new plyVar(name, value));
		
		return vars[name];
	}

	public plyVar GetVariable(string name)
	{
		CheckCache();
		
		return vars.ContainsKey(name) ? vars[name] : null;
	}

	public plyVar GetVariable(string name, bool createIfNotExist)
	{
		CheckCache();

		if(vars.ContainsKey(name))
			return vars[name];
		
		// Without createIfNotExist a missing name yields null rather than adding an entry.
		if(createIfNotExist)
		{
			plyVar newVar = new plyVar(name);
			vars.Add(name, newVar);
			return newVar;
		}

		return null;
	}

	public object GetVariableValue(string name)
	{
		CheckCache();
		
		return vars.ContainsKey(name) ? vars[name].GetValue() : null;
	}

	public object GetVariableValue(string name, plyVarAsType asType)
	{
		CheckCache();
		
		return vars.ContainsKey(name) ? vars[name].GetValue(asType) : null;
	}


	private void CheckCache()
	{
		if(didInitRuntime || storedVars == null)
			return;

		didInitRuntime = true;
		
		// Add throws ArgumentException when two stored entries share a name.
		for(int i = 0; i < storedVars.Count; i++)
			vars.Add(storedVars[i].name, storedVars[i].Copy());

		if(Application.isPlaying && canClearDefs)
			storedVars = null;
	}
}

}
