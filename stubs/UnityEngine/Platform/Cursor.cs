// Stand-in for UnityEngine.Cursor and UnityEngine.CursorLockMode: the pointer's visibility and lock
// state as the game sets them (nothing is drawn; Input.mousePosition stays at the centre while locked).
namespace UnityEngine
{
	public enum CursorLockMode
	{
		None = 0,
		Locked = 1,
		Confined = 2
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
	}
}
