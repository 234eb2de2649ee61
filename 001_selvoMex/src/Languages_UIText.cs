/*
 * Localizes a UI Text. GetStrings gives the component an id once and exports its current text as
 * the source string, and UpdateStrings replaces the text with the active language's entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace selvoMex
{
	[AddComponentMenu("UI/Languages UI Text")]
	public class Languages_UIText : Languages_Behaviour
	{
		public Text target;
		
		[SerializeField]
		[HideInInspector]
		private int langId_text;

		protected void Reset()
		{
			if(target == null)
			{
				target = GetComponent<Text>();
			}
		}
	     
		override public List<LanguageString> GetStrings(LanguagesAsset languagesAsset)
		{
			if(target != null)
			{
				List<LanguageString> strings = new List<LanguageString>();
				langId_text = languagesAsset.GetStringId(langId_text);
				strings.Add( new LanguageString {id = langId_text, str = target.text, context = "UI Text"});
				return strings;
			}
			return null;
		}
		
		override public void UpdateStrings(Languages languages)
		{
			if(target != null)
			{
				// Passing the current text as the fallback leaves it unchanged when no id or entry
				// exists.
				target.text = languages.GetString(langId_text, target.text);
			}
		}
	}
}
