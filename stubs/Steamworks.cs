// Stand-in for Steamworks.NET and its sample SteamManager: a Steam client that is always running
// and whose user is the machine's user.
using System;

public static class SteamManager {
	public static bool Initialized {
		get { return true; }
	}
}

namespace Steamworks {
	public static class SteamFriends {
		public static string GetPersonaName () {
			return Environment.UserName;
		}
	}
}
