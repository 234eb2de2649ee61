// Stand-in for UnityEngine.UI.InputField: it keeps the text typed into it (the Player's `type` command, as a
// player typing) or set by the code; nothing is drawn.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[SerializeField]
		string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}
}
