/*
 * Provider that passes each storage call straight to Unity's PlayerPrefs, so data lives in the
 * platform's preference store.
 */
using UnityEngine;


namespace selvoMex
{

	public class LoadSave_PlayerPrefs : LoadSaveProviderBase
	{
		public override void Save()
		{
			// Writes pending changes to disk; otherwise PlayerPrefs writes them only when the
			// application quits.
			PlayerPrefs.Save();
		}

		public override bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public override void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}

		public override void DeleteAll()
		{
			// Removes every PlayerPrefs key, not only the keys written through this provider.
			PlayerPrefs.DeleteAll();
		}

		public override void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public override string GetString(string key, string defaultVal)
		{
			// Returns defaultVal when the key is missing.
			return PlayerPrefs.GetString(key, defaultVal);
		}

		public override void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}
		
		public override int GetInt(string key, int defaultVal)
		{
			return PlayerPrefs.GetInt(key, defaultVal);
		}

		public override void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}
		
		public override float GetFloat(string key, float defaultVal)
		{
			return PlayerPrefs.GetFloat(key, defaultVal);
		}
	}
}
