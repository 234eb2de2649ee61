/*
 * Holds the language names and a counter; GetStringId keeps an already positive id or hands out
 * the counter value and advances it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace selvoMex
{
	[System.Serializable]
	public class LanguagesAsset : ScriptableObject
	{
		public int GetStringId(int currentId)
		{
			if(currentId > 0)
				return currentId;
			return nextStringId ++;
		}
		
		[HideInInspector]
		public List<string> languages = new List<string>();
		[HideInInspector]
		public int nextStringId = 1;
	}
}
