// Stand-in for UnityEngine.QualitySettings: the quality levels of Unity's default project settings;
// choosing a level also sets that level's vSync, as Unity does.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static readonly string[] s_Names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		static readonly int[] s_LevelVSync = { 0, 0, 1, 1, 1, 1 };

		static int s_Level = s_Names.Length - 1;
		static int s_VSyncCount = s_LevelVSync[s_Names.Length - 1];

		public static string[] names { get { return (string[])s_Names.Clone(); } }

		public static int GetQualityLevel() { return s_Level; }

		/// <summary>An index out of range picks the nearest level.</summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
			s_VSyncCount = s_LevelVSync[s_Level];
		}

		/// <summary>0 (no sync) to 4 vertical blanks per frame.</summary>
		public static int vSyncCount
		{
			get { return s_VSyncCount; }
			set { s_VSyncCount = Mathf.Clamp(value, 0, 4); }
		}
	}
}
