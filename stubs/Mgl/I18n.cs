// Stand-in for Mgl.I18n, the game's modified copy of the Mgl i18n asset: a current locale, a key -> text
// table per locale read from Resources ("Locales/<code>", e.g. Locales/en.json, in JsonUtility's form:
// {"texts": [{"key": ..., "text": ...}]}), translation and formatting, and the updatedLocale event that localised labels follow.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Mgl
{
	public sealed class I18n
	{
		// The sources spell the same three values several ways; every spelling that a compilable caller
		// uses is an alias of one value. Saves and assets store the number, so only the values matter:
		// 0 "not set" (Common: not, StartMainMenuCommand: None, CombatStartCommand: Null), then the
		// languages in the settings dropdown's order, since SettingsMediator stores (Locales)(index + 1):
		// index 0 Russian (CommonSettings: RU, LoadManualCommand: ru, RogueliteEventPanelMediator: ru_ru),
		// index 1 English (VisualNovelControllerMediator: EN; TutorialPanelView spells them Ru and En).
		// Russian comes first wherever the code lists both languages, and it is the settings default.
		public enum Locales
		{
			not = 0,
			None = not,
			Null = not,
			RU = 1,
			ru = RU,
			ru_ru = RU,
			Ru = RU,
			EN = 2,
			En = EN,
		}

		static readonly I18n s_Instance = new I18n();
		static readonly Dictionary<Locales, Dictionary<string, string>> s_Tables = new Dictionary<Locales, Dictionary<string, string>>();
		// Before any SetLocale the first language answers, the same one CommonSettings defaults to.
		static Locales s_Locale = Locales.RU;

		/// <summary>Raised after every SetLocale with a language, so labels translate their keys again.</summary>
		public static event Action updatedLocale;

		public static I18n Instance { get { return s_Instance; } }

		public static Locales GetLocale() { return s_Locale; }

		public Locales GetCurrenLocale() { return s_Locale; }

		/// <summary>The "not set" value keeps the current locale (the callers check for it first).</summary>
		public static void SetLocale(Locales locale)
		{
			if (locale == Locales.not)
				return;
			s_Locale = locale;
			Action handlers = updatedLocale;
			if (handlers != null)
				handlers();
		}

		/// <summary>The text for key in the current locale (the key itself when it has none), formatted with args.</summary>
		public string __(string key, params object[] args)
		{
			if (key == null)
				return string.Empty;
			return Format(Lookup(key) ?? key, args);
		}

		/// <summary>Like __, but string arguments are keys too and are translated before formatting, so a
		/// composed text ("{0} - {1}" of two keys) follows a locale change.</summary>
		public string __Format(string format, params object[] args)
		{
			if (format == null)
				return string.Empty;
			object[] translated = null;
			if (args != null)
			{
				translated = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
				{
					string s = args[i] as string;
					translated[i] = s != null ? (Lookup(s) ?? s) : args[i];
				}
			}
			return Format(Lookup(format) ?? format, translated);
		}

		/// <summary>Like __, but a key without a text answers an empty string (the callers hide what it fills).</summary>
		public string __Null(string key, params object[] args)
		{
			string text = key == null ? null : Lookup(key);
			return text == null ? string.Empty : Format(text, args);
		}

		static string Format(string text, object[] args)
		{
			if (args == null || args.Length == 0)
				return text;
			try
			{
				return string.Format(CultureInfo.InvariantCulture, text, args);
			}
			catch (FormatException)
			{
				Debug.LogWarning("I18n: bad format in \"" + text + "\"");
				return text;
			}
		}

		static string Lookup(string key)
		{
			string text;
			return Table(s_Locale).TryGetValue(key, out text) ? text : null;
		}

		static string FileName(Locales locale)
		{
			switch (locale)
			{
				case Locales.RU: return "ru";
				case Locales.EN: return "en";
				default: return null;
			}
		}

		static Dictionary<string, string> Table(Locales locale)
		{
			Dictionary<string, string> table;
			if (s_Tables.TryGetValue(locale, out table))
				return table;
			table = new Dictionary<string, string>();
			string name = FileName(locale);
			TextAsset asset = name == null ? null : Resources.Load<TextAsset>("Locales/" + name);
			if (asset == null)
				Debug.LogWarning("I18n: no translations for locale " + (int)locale + " (Resources/Locales/" + name + ")");
			else
			{
				try
				{
					foreach (Entry entry in JsonUtility.FromJson<LocaleFile>(asset.text).texts)
						table[entry.key] = entry.text;
				}
				catch (ArgumentException e)
				{
					Debug.LogError("I18n: Locales/" + name + ": " + e.Message);
				}
			}
			s_Tables[locale] = table;
			return table;
		}

		/// <summary>A locale file: {"texts": [{"key": "...", "text": "..."}, ...]}.</summary>
		[Serializable]
		class LocaleFile
		{
			public List<Entry> texts = new List<Entry>();
		}

		[Serializable]
		class Entry
		{
			public string key;
			public string text;
		}
	}
}
