// Stand-in for UnityEngine.Screen and UnityEngine.Resolution: the game's view on a 1920x1080, 60 Hz
// desktop display. It starts full screen at the desktop size; SetResolution changes size and mode at once.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		const int DesktopWidth = 1920, DesktopHeight = 1080, DesktopRefreshRate = 60;

		// The display's modes, in Unity's order (ascending); the last is the desktop's.
		static readonly int[] s_Modes = { 800, 600, 1024, 768, 1280, 720, 1280, 800, 1280, 1024, 1366, 768, 1440, 900, 1600, 900, 1680, 1050, 1920, 1080 };

		static int s_RefreshRate = DesktopRefreshRate;

		public static int width { get; private set; } = DesktopWidth;
		public static int height { get; private set; } = DesktopHeight;
		public static bool fullScreen { get; set; } = true;

		/// <summary>The full-screen modes the display offers.</summary>
		public static Resolution[] resolutions
		{
			get
			{
				Resolution[] modes = new Resolution[s_Modes.Length / 2];
				for (int i = 0; i < modes.Length; i++)
					modes[i] = new Resolution { width = s_Modes[2 * i], height = s_Modes[2 * i + 1], refreshRate = DesktopRefreshRate };
				return modes;
			}
		}

		/// <summary>Full screen: the mode in use; in a window: the desktop's.</summary>
		public static Resolution currentResolution
		{
			get
			{
				if (fullScreen)
					return new Resolution { width = width, height = height, refreshRate = s_RefreshRate };
				return new Resolution { width = DesktopWidth, height = DesktopHeight, refreshRate = DesktopRefreshRate };
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }

		/// <summary>A refresh rate of 0 keeps the display's; a size that is not positive is ignored.</summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			if (width <= 0 || height <= 0)
				return;
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			s_RefreshRate = preferredRefreshRate > 0 ? preferredRefreshRate : DesktopRefreshRate;
		}
	}
}
