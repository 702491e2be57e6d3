// Stand-in for Google Play games (a sign-in service: a plain stand-in). It signs in a stand-in player and keeps what is reported to it.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public string userName = "stand-in player";

		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("[play games] signed in as " + userName);
			callback(true);
		}
	}
}
