/*
 * Wraps a Guid so Unity can serialize it. Only the string form is stored, and the Guid is parsed
 * from it the first time Value or IsEmpty is read. The factory methods set the string, the parsed
 * Guid and the init flag together, so no later parse is needed. Equality compares the parsed
 * Guids, while hashing and ToString use the stored string.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace selvoMex
{
	[Serializable]
	public class UniqueID : IEquatable<UniqueID>
	{
		/// <summary>
		/// Not serialized, so after loading it is rebuilt from savedIdent on first access.
		/// </summary>
		[NonSerialized]
		Guid _ident = Guid.Empty;

		/// <summary>
		/// The only persisted state, written in "N" format: 32 hex digits with no dashes.
		/// </summary>
		[SerializeField]
		string savedIdent;
		
		[NonSerialized]
		bool _inited = false;

		public Guid Value
		{
			get
			{
				// A null or empty saved string is first replaced by the empty Guid's text, so the
				// parse cannot fail on it.
				if (_inited == false)
				{
					if (string.IsNullOrEmpty(savedIdent))
					{
						savedIdent = Guid.Empty.ToString("N");
					}

					_inited = true;
					_ident = new Guid(savedIdent);
				}

				return _ident;
			}
		}

		/// <summary>
		/// Repeats the lazy parse from Value, so a freshly loaded instance answers correctly here
		/// too.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				if (_inited == false)
				{
					if (string.IsNullOrEmpty(savedIdent))
					{
						savedIdent = Guid.Empty.ToString("N");
					}

					_inited = true;
					_ident = new Guid(savedIdent);
				}

				return _ident == Guid.Empty;
			}
		}

		public static UniqueID CreateEmpty()
		{
			var uid = new UniqueID();

			uid._inited = true;
			uid._ident = Guid.Empty;
			uid.savedIdent = uid._ident.ToString("N");

			return uid;
		}

		public static UniqueID Create()
		{
			Guid guid = Guid.NewGuid();

			// Retries until it gets a non-empty Guid, so a created id never reports IsEmpty.
			while (guid == Guid.Empty)
			{
				guid = Guid.NewGuid();
			}

			var uid = new UniqueID();

			uid._inited = true;
			uid._ident = guid;
			uid.savedIdent = uid._ident.ToString("N");

			return uid;
		}

		public static UniqueID Create(UniqueID fromId)
		{
			// Round-trips through the string form, so the new instance shares no fields with
			// fromId.
			Guid guid = new Guid(fromId.Value.ToString());

			var uid = new UniqueID();

			uid._inited = true;
			uid._ident = guid;
			uid.savedIdent = uid._ident.ToString("N");

			return uid;
		}

		/// <summary>
		/// Any format the Guid constructor accepts works here, and savedIdent is normalized to "N".
		/// Text that does not parse throws.
		/// </summary>
		public static UniqueID Create(string fromId)
		{
			Guid guid = new Guid(fromId);

			var uid = new UniqueID();

			uid._inited = true;
			uid._ident = guid;
			uid.savedIdent = uid._ident.ToString("N");

			return uid;
		}

		public UniqueID Copy()
		{
			return UniqueID.Create(savedIdent);
		}

		public static bool operator ==(UniqueID a, UniqueID b)
		{
			// Two nulls, or the same instance, are equal. The object casts below avoid calling
			// this operator recursively.
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}

			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}

			return a.Value == b.Value;
		}

		public static bool operator !=(UniqueID a, UniqueID b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var id = obj as UniqueID;

			if ((object)id == null)
			{
				return false;
			}

			return Value == id.Value;
		}

		public bool Equals(UniqueID guid)
		{
			if ((object)guid == null)
			{
				return false;
			}

			return Value == guid.Value;
		}

		/// <summary>
		/// Fills in the string from _ident if it is empty, then hashes the text.
		/// </summary>
		public override int GetHashCode()
		{
			if (string.IsNullOrEmpty(savedIdent))
			{
				savedIdent = _ident.ToString("N");
			}

			return savedIdent.GetHashCode();
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(savedIdent))
			{
				savedIdent = _ident.ToString("N");
			}

			return savedIdent;
		}

		/// <summary>
		/// Compares parsed values one by one, not references. A null list entry or a null id
		/// throws.
		/// </summary>
		public static bool ListContains(List<UniqueID> list, UniqueID id)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].Value == id.Value)
				{
					return true;
				}
			}

			return false;
		}
	}
}
