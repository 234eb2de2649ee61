/*
 * Maps the class names of concrete IAct subclasses in IAct's assembly to their types, and adds or
 * removes those components on a ship's GameObject by TacticNames value. The map is built by
 * reflection on first use. AddTactic returns an existing component rather than adding a second
 * one, and returns null when no type matches the name. RemoveTactic does nothing in that case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Acts;
using UnityEngine;
using Ships;

public static class TacticFactory
{
	/// <summary>
	/// Initialization only checks that the map exists, so the reflection scan runs once.
	/// </summary>
	private static bool isInitialized => tacticByName != null;
	private static Dictionary<string, Type> tacticByName;

	private static void InitializeFactory()
	{
		if (isInitialized)
			return;
		
		IEnumerable<Type> tactics =
			Assembly.GetAssembly(typeof(IAct))
				.GetTypes().Where(myType => myType.IsClass && !myType.IsAbstract &&
				                            myType.IsSubclassOf(typeof(IAct)));
		
		tacticByName = new Dictionary<string, Type>();
		foreach (Type type in tactics)
		{
			// Types are keyed by their short name, so two subclasses with the same name in
			// different namespaces make Add throw.
			tacticByName.Add(type.Name, type);
		}
	}

	internal static IEnumerable<string> GetTacticNames()
	{
		InitializeFactory();
		return tacticByName.Keys;
	}
	
	public static IAct AddTactic(TacticNames tacticName, Ship ship)
	{
		IAct tactic = null;
		InitializeFactory();
		if (tacticByName.ContainsKey(tacticName.ToString())) 
		{
			Type type = tacticByName[tacticName.ToString()];
			tactic = (IAct)ship.gameObject.GetComponent(type);
			if (tactic)
				return tactic;
			tactic = (IAct)ship.gameObject.AddComponent(type);
		}
		return tactic;
	}

	public static void RemoveTactic(TacticNames tacticName, Ship ship)
	{
		IAct tactic = null;
		InitializeFactory();
		if (tacticByName.ContainsKey(tacticName.ToString())) 
		{
			Type type = tacticByName[tacticName.ToString()];
			tactic = (IAct)ship.gameObject.GetComponent(type);
		}
		if (tactic)
			UnityEngine.Object.Destroy(tactic);
	}
}
