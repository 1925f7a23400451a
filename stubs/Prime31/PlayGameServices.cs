// Stand-in for the game-services plugin: sign-in succeeds, scores are reported back, the rest prints a line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;

		internal static void Authenticated(string player) { if (authenticationSucceededEvent != null) { authenticationSucceededEvent(player); } }
		internal static void ScoreSubmitted(string id, Dictionary<string, object> report) { if (submitScoreSucceededEvent != null) { submitScoreSucceededEvent(id, report); } }
	}

	public static class PlayGameServices
	{
		static bool signedIn;

		public static bool isSignedIn() { return signedIn; }

		public static void attemptSilentAuthentication() { authenticate(); }

		/// <summary>
		/// Sign-in always succeeds here, whereas the plugin's sign-in can fail and raise
		/// authenticationFailedEvent.
		/// </summary>
		public static void authenticate()
		{
			Debug.Log("Game services: signed in");
			signedIn = true;
			StubDispatcher.Post(() => GPGManager.Authenticated("player"));
		}

		public static void submitScore(string leaderboardId, long score)
		{
			Debug.Log("Game services: score " + leaderboardId + " " + score);
			Dictionary<string, object> report = new Dictionary<string, object> { { "score", score } };
			StubDispatcher.Post(() => GPGManager.ScoreSubmitted(leaderboardId, report));
		}

		/// <summary>
		/// This only logs, whereas the plugin opens the leaderboard screen.
		/// </summary>
		public static void showLeaderboard(string leaderboardId) { Debug.Log("Game services: leaderboard " + leaderboardId); }

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { Debug.Log("Game services: achievement " + achievementId); }
	}
}
