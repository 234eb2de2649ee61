// Stand-in for Steamworks.NET's SteamFriends: the local user's persona (the account running the game)
// and the overlay, which prints the page it would open.
using System;
using UnityEngine;

namespace Steamworks
{
	public static class SteamFriends
	{
		// The first individual-account SteamID of the public universe: the one user of this Steam.
		internal static readonly CSteamID LocalUser = new CSteamID(76561197960265729UL);

		public static string GetPersonaName()
		{
			return Environment.UserName;
		}

		/// <summary>The local user's name; any other id is a user this Steam does not know.</summary>
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return steamIDFriend.m_SteamID == LocalUser.m_SteamID ? GetPersonaName() : "[unknown]";
		}

		public static void ActivateGameOverlayToWebPage(string pchURL, EActivateGameOverlayToWebPageMode eMode = EActivateGameOverlayToWebPageMode.k_EActivateGameOverlayToWebPageMode_Default)
		{
			Debug.Log("Steam overlay: " + pchURL);
		}
	}
}
