using UnityEngine;
using System.Collections.Generic;


namespace selvoMex
{
	/// <summary>
	/// Hidden from the component menu; subclasses override GetStrings and UpdateStrings.
	/// </summary>
	[AddComponentMenu("")]
	public class Languages_Behaviour : MonoBehaviour
	{
		protected void Awake()
		{
			// The first update right after registering applies the language already active.
			Languages.Instance.RegisterLanguageChangeListener(UpdateStrings); // register the change for when the language is changed
			UpdateStrings(Languages.Instance); // update at start to the current language
		}

		protected void OnDestroy()
		{
			// A destroyed component no longer follows language changes.
			Languages.Instance.UnregisterLanguageChangeListener(UpdateStrings);
		}

		/// <summary>
		/// Return a list of each language string used as the name suggests.
		/// </summary>
		public virtual List<LanguageString> GetStrings(LanguagesAsset languagesAsset)
		{
			return null;
		}
		
		/// <summary>
		/// Updates all the strings on this component to reflect the active language.
		/// </summary>
		public virtual void UpdateStrings(Languages languages)
		{
		}
	}
}
