/*
 * Asset holding one language's translated strings, which are searched by id at runtime.
 */
using UnityEngine;
using System.Collections.Generic;


namespace selvoMex
{

	[System.Serializable]
	public class StringsAsset : ScriptableObject
	{
		[HideInInspector]
		public List<LanguageString> strings = new List<LanguageString>();
	}

}
