// Stand-in for UnityEngine.Time: the clock that the frame loop advances.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
	}
}
