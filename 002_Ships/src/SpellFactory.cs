/*
 * Adds or removes soul components on a ship by spell name. It uses a lazily built map from each
 * concrete Soul subclass name to its type. AddSpell returns the existing component if there is one
 * and otherwise adds it. A name not in the map gives null, and removing it does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Souls;
using UnityEngine;
using Ships;

public static class SpellFactory
{
	private static Dictionary<string, Type> spellByName;

	private static bool isInitialized => spellByName != null;

	private static void InitializeFactory()
	{
		if (isInitialized)
		{
			return;
		}

		// Only types in the Soul assembly are found; two subclasses sharing a class name would
		// make Add throw.
		var spellTypes = typeof(Soul).Assembly.GetTypes().Where(myType => myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(Soul)));

		spellByName = new Dictionary<string, Type>();

		foreach (var variable in spellTypes)
		{
			spellByName.Add(variable.Name, variable);
		}
	}

	public static Soul AddSpell(SpellNames spellName, Ship ship)
	{
		Soul soul = null;
		InitializeFactory();

		if (spellByName.ContainsKey(spellName.ToString()))
		{
           
			var type = spellByName[spellName.ToString()];
			soul = (Soul)ship.gameObject.GetComponent(type);
			if(soul)
			{
				return soul;
			}
            soul = (Soul)ship.gameObject.AddComponent(type);
		}
		return soul;
	}

	public static void RemoveSpell(SpellNames spellName, Ship ship)
	{
		Soul soul = null;
		InitializeFactory();
		if (spellByName.ContainsKey(spellName.ToString()))
		{
			var type = spellByName[spellName.ToString()];
			soul = (Soul)ship.gameObject.GetComponent(type);
		}
		if (soul)
		{
			// Unity delays the actual destruction until the end of the current frame.
			UnityEngine.Object.Destroy(soul);
		}
	}
}
