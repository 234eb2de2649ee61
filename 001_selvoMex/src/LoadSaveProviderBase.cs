using UnityEngine;
using System.Globalization;


namespace selvoMex
{

	/// <summary>
	/// Where LoadSaveController keeps its values. A provider stores strings, ints and floats; bools,
	/// vectors and rects are built on those.
	/// </summary>
	public abstract class LoadSaveProviderBase
	{
		/// <summary>
		/// Called once by LoadSaveController.Create before any value is read. A store that loads
		/// itself on first use, such as PlayerPrefs, needs nothing here.
		/// </summary>
		public virtual void Load()
		{
		}

		public abstract void Save();
		public abstract bool HasKey(string key);
		public abstract void DeleteKey(string key);
		public abstract void DeleteAll();

		public abstract void SetString(string key, string value);
		public abstract string GetString(string key, string defaultVal);
		public abstract void SetInt(string key, int value);
		public abstract int GetInt(string key, int defaultVal);
		public abstract void SetFloat(string key, float value);
		public abstract float GetFloat(string key, float defaultVal);

		/// <summary>
		/// Stored as the int 1 or 0; any non-zero int reads back as true.
		/// </summary>
		public virtual void SetBool(string key, bool value)
		{
			SetInt(key, value ? 1 : 0);
		}

		public virtual bool GetBool(string key, bool defaultVal)
		{
			return GetInt(key, defaultVal ? 1 : 0) != 0;
		}

		public virtual void SetVector2(string key, Vector2 value)
		{
			SetFloats(key, value.x, value.y);
		}

		public virtual Vector2 GetVector2(string key, Vector2 defaultVal)
		{
			float[] f = GetFloats(key, 2);
			return f == null ? defaultVal : new Vector2(f[0], f[1]);
		}

		public virtual void SetVector3(string key, Vector3 value)
		{
			SetFloats(key, value.x, value.y, value.z);
		}

		public virtual Vector3 GetVector3(string key, Vector3 defaultVal)
		{
			float[] f = GetFloats(key, 3);
			return f == null ? defaultVal : new Vector3(f[0], f[1], f[2]);
		}

		public virtual void SetVector4(string key, Vector4 value)
		{
			SetFloats(key, value.x, value.y, value.z, value.w);
		}

		public virtual Vector4 GetVector4(string key, Vector4 defaultVal)
		{
			float[] f = GetFloats(key, 4);
			return f == null ? defaultVal : new Vector4(f[0], f[1], f[2], f[3]);
		}

		/// <summary>
		/// Stored as x, y, width, height.
		/// </summary>
		public virtual void SetRect(string key, Rect value)
		{
			SetFloats(key, value.x, value.y, value.width, value.height);
		}

		public virtual Rect GetRect(string key, Rect defaultVal)
		{
			float[] f = GetFloats(key, 4);
			return f == null ? defaultVal : new Rect(f[0], f[1], f[2], f[3]);
		}

		/// <summary>
		/// The components go into one string, joined by LoadSaveController.SEP_UNIT, in the invariant
		/// culture so that a save reads back the same under any locale.
		/// </summary>
		protected void SetFloats(string key, params float[] values)
		{
			string[] parts = new string[values.Length];
			for(int i = 0; i < values.Length; i++)
				parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
			SetString(key, string.Join(LoadSaveController.SEP_UNIT, parts));
		}

		/// <summary>
		/// Null when the key is missing or does not hold exactly count numbers, so the caller's
		/// default is used.
		/// </summary>
		protected float[] GetFloats(string key, int count)
		{
			string str = GetString(key, null);
			if(str == null)
				return null;
			string[] parts = str.Split(LoadSaveController.SPLIT_UNIT);
			if(parts.Length != count)
				return null;
			float[] values = new float[count];
			for(int i = 0; i < count; i++)
			{
				if(!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
					return null;
			}
			return values;
		}
	}
}
