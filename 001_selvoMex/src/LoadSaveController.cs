using UnityEngine;
using System;


namespace selvoMex
{

	/// <summary>
	/// Facilitates all loading and saving activity and provides a centralized location for saving and loading for any provider.
	/// </summary>
	[AddComponentMenu("")]
	public class LoadSaveController : MonoBehaviour
	{
		public static LoadSaveController Instance
		{
			get;
			private set;
		}

		/// <summary>
		/// Every other member goes through the provider, so this must run first. Each call makes a
		/// new GameObject and replaces Instance.
		/// </summary>
		public static void Create(LoadSaveProviderBase provider)
		{
			Instance = new GameObject("[LoadSaveController]").AddComponent<LoadSaveController>();
			Instance.provider = provider;
			Instance.provider.Load();
		}

		/// <summary>
		/// Registers the load save listener--call this and give two delegates with a single parameter that is an int used to denote which save slot we want to save from. (this should be done OnEnable and removed OnDisable.
		/// </summary>
		/// <param name="save">Save.</param>
		/// <param name="load">Load.</param>
		public void RegisterLoadSaveListener(Action<int> save, Action<int> load)
		{
			// There is no duplicate check, so registering twice fires twice. Remove the listeners
			// in OnDisable.
			OnSave += save;
			OnLoad += load;
		}
		
		public void RemoveLoadSaveListener(Action<int> save, Action<int> load)
		{
			OnSave -= save;
			OnLoad -= load;
		}
		
		/// <summary>
		/// Save the data through all of the delegate provided during RegisterLoadSaveListener.
		/// </summary>
		/// <param name="slot">Slot.</param>
		public void SaveToSlot(int slot)
		{
			// The key is "<slot>.savedate", for example "2.savedate". It is written before the
			// listeners run, and Save comes last so their writes are flushed together. The date
			// string uses the current culture.
			provider.SetString(slot + ".savedate", DateTime.Now.ToString());
			if(OnSave != null)
				OnSave(slot);
			provider.Save();
			
			// FindObjectsOfType only returns active objects.
			LoadSave_DateTimeReader[] readers = FindObjectsOfType<LoadSave_DateTimeReader>();
			foreach(LoadSave_DateTimeReader reader in readers)
			{
				reader.UpdateText();
			}
		}
		
		/// <summary>
		/// Load the data through all of the delegate provided during RegisterLoadSaveListener.
		/// </summary>
		/// <param name="slot">Slot.</param>
		public void LoadFromSlot(int slot)
		{
			// The savedate key is the only marker of a saved slot. Without it, listeners are never
			// called.
			if(provider.HasKey(slot + ".savedate"))
			{
				if(OnLoad != null)
					OnLoad(slot);
			}else
			{
				Debug.Log("There is no data saved to slot: " + slot);
			}
		}

		/// <summary>
		/// Determines if there is any data saved to the given slot.
		/// </summary>
		public bool SlotHasData(int slot)
		{
			return provider.HasKey(slot + ".savedate");
		}
		
		public string GetSaveDateForSlot(int slot, string format, string empty)
		{
			// A missing or empty date shows the empty text. A date that fails to parse in the
			// current culture shows the current time.
			string str = provider.GetString(slot + ".savedate", null);
			if(string.IsNullOrEmpty(str))
				return empty;
			DateTime dt;
			if(!DateTime.TryParse(str, out dt))
				dt = DateTime.Now;
			return dt.ToString(format);
		}
		
		public void DeleteAll()
		{
			// Clears everything in the provider, not just the save slots.
			provider.DeleteAll();
		}
		
		public void SetString(string key, string value)
		{
			provider.SetString(key, value);
		}
		
		public void SetInt(string key, int value)
		{
			provider.SetInt(key, value);
		}
		
		public void SetFloat(string key, float value)
		{
			provider.SetFloat(key, value);
		}

		public void SetBool(string key, bool value)
		{
			provider.SetBool(key, value);
		}
		
		public void SetVector2(string key, Vector2 value)
		{
			provider.SetVector2(key, value);
		}
		
		public void SetVector3(string key, Vector3 value)
		{
			provider.SetVector3(key, value);
		}
		
		public void SetVector4(string key, Vector4 value)
		{
			provider.SetVector4(key, value);
		}
		
		public void SetRect(string key, Rect value)
		{
			provider.SetRect(key, value);
		}
		
		public string GetString(string key, string defaultVal)
		{
			return provider.GetString(key, defaultVal);
		}
		
		public int GetInt(string key, int defaultVal)
		{
			return provider.GetInt(key, defaultVal);
		}
		
		public float GetFloat(string key, float defaultVal)
		{
			return provider.GetFloat(key, defaultVal);
		}

		public bool GetBool(string key, bool defaultVal)
		{
			return provider.GetBool(key, defaultVal);
		}
		
		public Vector2 GetVector2(string key, Vector2 defaultVal)
		{
			return provider.GetVector2(key, defaultVal);
		}
		
		public Vector3 GetVector3(string key, Vector3 defaultVal)
		{
			return provider.GetVector3(key, defaultVal);
		}
		
		public Vector4 GetVector4(string key, Vector4 defaultVal)
		{
			return provider.GetVector4(key, defaultVal);
		}
		
		public Rect GetRect(string key, Rect defaultVal)
		{
			return provider.GetRect(key, defaultVal);
		}

		/// <summary>
		/// ASCII unit, record, group and file separators for joining values into one string. The
		/// char arrays are for string.Split.
		/// </summary>
		public static readonly string SEP_UNIT = 	"\x1F";
		public static readonly string SEP_RECORD = 	"\x1E";
		public static readonly string SEP_GROUP = 	"\x1D";
		public static readonly string SEP_FILE = 	"\x1C";
		public static readonly char[] SPLIT_UNIT = 	{'\x1F'};
		public static readonly char[] SPLIT_RECORD = {'\x1E'};
		public static readonly char[] SPLIT_GROUP = 	{'\x1D'};
		public static readonly char[] SPLIT_FILE = 	{'\x1C'};

		private LoadSaveProviderBase provider;

		private Action<int> OnSave;
		private Action<int> OnLoad;
	}
}
