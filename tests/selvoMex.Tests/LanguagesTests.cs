/*
 * Tests that the shared Languages instance relabels Text components through Languages_UIText when
 * the active language changes. Each test builds a localised label with LocalisedLabel, switches
 * languages, and checks the label text, listener calls and GetString results.
 */
using selvoMex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace selvoMex.Tests
{
	public class LanguagesTests
	{
		static Text LocalisedLabel(string text, int id)
		{
			GameObject go = new GameObject("Label");
			// The object stays inactive while components are wired, so Unity runs the localiser's
			// start-up callbacks only after its target and id are set.
			go.SetActive(false);
			Text label = go.AddComponent<Text>();
			label.text = text;
			Languages_UIText localised = go.AddComponent<Languages_UIText>();
			localised.target = label;
			// Sets the id through serialization; for example, id 1 gives {"langId_text":1}.
			JsonUtility.FromJsonOverwrite("{\"langId_text\":" + id + "}", localised);
			go.SetActive(true);
			return label;
		}

		[Fact]
		public void ChangingTheLanguageRelabelsTheText()
		{
			// The singleton is shared between tests, so each test sets its starting language
			// first.
			Languages languages = Languages.Instance;
			Assert.True(languages.SetActiveLanguage("DEFAULT"));
			Text label = LocalisedLabel("placeholder", 1);
			Assert.Equal("New Game", label.text);

			Languages changed = null;
			languages.RegisterLanguageChangeListener(l => changed = l);
			Assert.True(languages.SetActiveLanguage("French"));

			Assert.Same(languages, changed);
			Assert.Equal("Nouvelle partie", label.text);
			Assert.Equal("Continuer", languages.GetString(2, "?"));
			Assert.Contains("French", languages.DefinedLanguages);
		}

		[Fact]
		public void LanguageThatFailsToLoadFallsBackAndStillNotifies()
		{
			Languages languages = Languages.Instance;
			languages.SetActiveLanguage("French");
			Text label = LocalisedLabel("placeholder", 2);
			int notified = 0;
			languages.RegisterLanguageChangeListener(l => notified++);

			// Loading is expected to fail, yet the listener still fires once and the default
			// language becomes active.
			Assert.False(languages.SetActiveLanguage("Klingon"));

			Assert.Equal(1, notified);
			Assert.True(languages.ActiveLanguageIsDefault);
			Assert.Equal("Continuer", label.text);
			Assert.Equal("fallback", languages.GetString(1, "fallback"));
			Assert.Equal("unassigned", languages.GetString(0, "unassigned"));
		}

		[Fact]
		public void ADestroyedLocaliserNoLongerRelabelsItsText()
		{
			Languages languages = Languages.Instance;
			Assert.True(languages.SetActiveLanguage("DEFAULT"));
			Text label = LocalisedLabel("placeholder", 1);
			// DestroyImmediate removes the localiser at once, before the next language change.
			Object.DestroyImmediate(label.GetComponent<Languages_UIText>());
			label.text = "kept";

			Assert.True(languages.SetActiveLanguage("French"));

			Assert.Equal("kept", label.text);
		}
	}
}
