/*
 * Lazily created singleton that loads the language list from Resources on first access and swaps
 * the active strings asset on request. SetActiveLanguage loads "Languages/strings" for the default
 * language or "Languages/<name>/strings" otherwise, then notifies registered listeners even when
 * the load fails. GetString looks an id up in the active asset and falls back to the caller's
 * value.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace selvoMex
{
	public class Languages
	{
		public static Languages Instance
		{
			get
			{
				if(_instance == null)
				{
					Init();
				}
				return _instance;
			}
		}
		
		public bool ActiveLanguageIsDefault
		{
			get
			{
				// Null both before any language is set and after a failed load, so both cases
				// count as the default language.
				return stringsAsset == null;
			}
		}
		
		public bool HasLanguagesDefined
		{
			get
			{
				if(langAsset == null)
					return false;
				return langAsset.languages.Count > 0;
			}
		}
		
		
		public List<string> DefinedLanguages
		{
			get
			{
				// A missing languages asset makes this throw, so check HasLanguagesDefined first.
				return langAsset.languages;
			}
		}
		
		
		private static void Init()
		{
			_instance = new Languages();
			_instance.langAsset = Resources.Load<LanguagesAsset>("Languages/languages");
		}
		
		public void RegisterLanguageChangeListener(Action<Languages> callback)
		{
			// Removing first makes registering the same callback twice leave a single
			// subscription.
			languageChangeListeners -= callback; // ensure it can only be added once
			languageChangeListeners += callback;
		}
		
		public void UnregisterLanguageChangeListener(Action<Languages> callback)
		{
			languageChangeListeners -= callback;
		}
		
		public bool SetActiveLanguage(string language)
		{
			bool success = true;
			
			// Any casing of "default" selects the default asset, so "Default" becomes null here.
			if (!string.IsNullOrEmpty(language) && language.ToLower().Equals("default"))
				language = null;
			
			if(language == null)
			{
				stringsAsset = Resources.Load<StringsAsset>("Languages/strings");
				if(stringsAsset == null)
				{
					success = false;
					Debug.LogError("Failed to load asset for language : [Default]");
				}
			}
			else
			{
				stringsAsset = Resources.Load<StringsAsset>("Languages/" + language + "/strings");
				if(stringsAsset == null)
				{
					success = false;
					Debug.LogError("Failed to load asset for Language: [" + language + "]");
				}
			}
			
			if(languageChangeListeners != null)
				languageChangeListeners(this);
			return success;
		}

		
		public string GetString(int stringId, string defaultValue)
		{
			// An id of zero or below means none was assigned, so the fallback is returned.
			if(stringId <= 0)
				return defaultValue;
			if(stringsAsset == null)
				return defaultValue;

			// Linear search in which the first entry with a matching id wins.
			for(int i = 0; i < stringsAsset.strings.Count; ++i)
			{
				if(stringsAsset.strings[i].id == stringId)
					return stringsAsset.strings[i].str;
			}
			return defaultValue;
		}
		
		
		
		private static Languages _instance;
		private LanguagesAsset langAsset;
		private StringsAsset stringsAsset;
		
		private System.Action<Languages> languageChangeListeners;
	}
}
