/*
 * One serializable translation entry: a numeric id, its text and a context label.
 */
namespace selvoMex
{
	[System.Serializable]
	public class LanguageString
	{
		public int id;
		public string str = "";
		public string context = "";
	}
}
