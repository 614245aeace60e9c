// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): not the plug-in; it only
// records that it was set up and activated. Sign-in and reports go through the engine stand-in's Social.
using System;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static BasicApi.PlayGamesClientConfiguration Configuration;
		public static bool IsActivated;

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { Configuration = configuration; }

		public static void Activate()
		{
			IsActivated = true;
			Console.WriteLine("[play games] activated");
		}
	}
}
