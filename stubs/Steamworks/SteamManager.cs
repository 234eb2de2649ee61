// Stand-in for SteamManager, the Steamworks.NET bootstrap script (global namespace): one instance kept
// across scene loads, which starts Steam in Awake and runs Steam's callbacks every Update.
using System;
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static SteamManager s_Instance;
	bool m_Initialized;

	// True once the first SteamManager's Awake ran (until it is destroyed). The Steam behind this
	// stand-in is the in-memory one of SteamUserStats/SteamFriends, so the game takes its Steam paths
	// (achievements, leaderboards, the manual in the overlay) as on a Steam install; before the boot
	// object wakes, or without one, they stay off as without Steam. With the environment variable
	// STEAM_CLIENT set to "off" Steam fails to start, as without the Steam client running.
	public static bool Initialized
	{
		get { return s_Instance != null && s_Instance.m_Initialized; }
	}

	void Awake()
	{
		// A scene that holds another SteamManager (MainMenu loaded again) gives a duplicate.
		if (s_Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		s_Instance = this;
		DontDestroyOnLoad(gameObject);
		m_Initialized = Environment.GetEnvironmentVariable("STEAM_CLIENT") != "off";
		if (!m_Initialized)
			Debug.LogWarning("Steam: the Steam client is not running (STEAM_CLIENT=off)");
	}

	void OnDestroy()
	{
		if (s_Instance != this)
			return;
		s_Instance = null;
		m_Initialized = false;
	}

	void Update()
	{
		if (m_Initialized)
			SteamAPI.RunCallbacks();
	}
}
