// Stand-in for TextMesh Pro's text components (TMPro.TMP_Text, TextMeshProUGUI, TMP_TextInfo,
// TextAlignmentOptions): they keep the text and settings the code sets; ForceMeshUpdate counts the
// characters a typewriter reveals. Nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257
	}

	public class TMP_TextInfo
	{
		public int characterCount;
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		static readonly Regex s_RichTextTag = new Regex(@"<\/?[A-Za-z#][^<>]*>");

		[SerializeField]
		protected string m_text = "";
		[SerializeField]
		protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
		[SerializeField]
		protected bool m_enableWordWrapping = true;
		[SerializeField]
		protected int m_maxVisibleCharacters = 99999;

		TMP_TextInfo m_TextInfo = new TMP_TextInfo();

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value ?? ""; }
		}

		public TextAlignmentOptions alignment
		{
			get { return m_textAlignment; }
			set { m_textAlignment = value; }
		}

		public bool enableWordWrapping
		{
			get { return m_enableWordWrapping; }
			set { m_enableWordWrapping = value; }
		}

		/// <summary>How many characters of the text show (the rest stays hidden).</summary>
		public int maxVisibleCharacters
		{
			get { return m_maxVisibleCharacters; }
			set { m_maxVisibleCharacters = value; }
		}

		/// <summary>What the last ForceMeshUpdate laid out.</summary>
		public TMP_TextInfo textInfo { get { return m_TextInfo ?? (m_TextInfo = new TMP_TextInfo()); } }

		/// <summary>Lays the text out now: characterCount is its length without the rich-text tags.</summary>
		public void ForceMeshUpdate()
		{
			textInfo.characterCount = s_RichTextTag.Replace(m_text ?? "", "").Length;
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
