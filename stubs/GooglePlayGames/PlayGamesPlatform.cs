// Stand-in for Google Play Games (can't be had here): signs in a local player and keeps, for the run, the best score per leaderboard and the progress per achievement.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public class LocalPlayer
	{
		public bool authenticated;
		public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;

		private LocalPlayer player = new LocalPlayer();

		static PlayGamesPlatform ()
		{
			Engine.Resetting += () => instance = null;
		}

		public static PlayGamesPlatform Instance
		{
			get {
				if (instance == null) {
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public bool IsAuthenticated ()
		{
			return player.authenticated;
		}

		public void Authenticate (Action<bool> callback)
		{
			// Sign-in always succeeds here, with no prompt, and the callback gets true at once;
			// the real plugin signs in through Google Play services and can report false.
			player.authenticated = true;
			Engine.Print("games", "signed in as the local player");
			callback(true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			long best;
			// Only the best score per board is kept, for this run only, and nothing is sent to
			// Google Play.
			if (!player.bestScores.TryGetValue(board, out best) || score > best) {
				best = score;
				player.bestScores[board] = score;
			}
			Engine.Print("games", FormattableString.Invariant($"score {score} reported to {board} (best {best})"));
			callback(true);
		}

		public void ReportProgress (string achievement, double progress, Action<bool> callback)
		{
			double kept;
			if (!player.progress.TryGetValue(achievement, out kept) || progress > kept) {
				player.progress[achievement] = progress;
			}
			Engine.Print("games", FormattableString.Invariant($"achievement {achievement} progress {progress}% (kept {player.progress[achievement]}%)"));
			callback(true);
		}

		public void IncrementAchievement (string achievement, int steps, Action<bool> callback)
		{
			int kept;
			player.steps.TryGetValue(achievement, out kept);
			player.steps[achievement] = kept + steps;
			Engine.Print("games", FormattableString.Invariant($"achievement {achievement} incremented by {steps} (steps {kept + steps})"));
			callback(true);
		}

		public void ShowLeaderboardUI ()
		{
			IEnumerable<string> scores = player.bestScores.Select(s => FormattableString.Invariant($"{s.Key} {s.Value}"));
			Engine.Print("games", "leaderboards: " + (player.bestScores.Count == 0 ? "no scores" : string.Join(", ", scores)));
		}

		public void ShowAchievementsUI ()
		{
			IEnumerable<string> kept = player.progress.Select(p => FormattableString.Invariant($"{p.Key} {p.Value}%"))
				.Concat(player.steps.Select(s => FormattableString.Invariant($"{s.Key} {s.Value} steps")));
			Engine.Print("games", "achievements: " + (kept.Any() ? string.Join(", ", kept) : "none"));
		}
	}
}
