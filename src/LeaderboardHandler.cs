using SimpleJSON;
using UnityEngine;
/// <summary>
/// Holds the Keys for the leaderboards created in GPG developer console
/// To update scores use UpdateLeaderboardScore()
/// To submit high scores to GPG from the app, create an object that
/// persists to agregate the totals of each stage and submit when game is finished
/// </summary>
public class LeaderboardHandler : MonoBehaviour {
	//Leaderboards ids for GPG - list in same order as enum eLeaderboards - see eLeaderboards.cs
	private static string[] playLeaderboardKeys = { "LEADERBOARD_ID_1", 
		"LEADERBOARD_ID_2", "LEADERBOARD_ID_3", "LEADERBOARD_ID_4", "LEADERBOARD_ID_5"};
	//Leaderboard ids for GameCenter - list in same order as enum eLeaderboards - see eLeaderboards.cs
	private static string[] gameCenterLeaderboardKeys = { "levels1_10", 
		"levels11_20", "levels21_30", "levels31_40", "levels_All" };
	
	/// <summary>
	/// Updates the leaderboard.
	/// </summary>
	/// <param name="leaderboard">Leaderboard key enum.</param>
	/// <param name="score">Score - should be in miliseconds.</param>
	public void UpdateLeaderboardScore(eLeaderboards leaderboard, float score) {
		// Only values that index a key are submitted; any other enum value would throw on the
		// array lookup.
		if((int)leaderboard >= 0 && (int)leaderboard < playLeaderboardKeys.Length) {
			//submit score to platform
			AVGooglePlayInterface.UpdateLeaderboard(playLeaderboardKeys[(int)leaderboard], score);
			//submit total time to aggregate leaderboard
			float totalTime = 0f;
			if(totalTime != -1f) {
				// The overall board; key order must keep matching eLeaderboards.
				AVGooglePlayInterface.UpdateLeaderboard(playLeaderboardKeys[(int)eLeaderboards.levels_All], totalTime);
			}
		}
		else {
			// Out-of-range values are logged only; nothing is submitted.
			Debug.Log("Incorrect leaderboard type: " + leaderboard.ToString());
		}
		
	}
	/// <summary>
	/// Submits all leaderboard times. Primarily for use if games are saved with
	/// unsubmitted leaderboad data
	/// </summary>
	public static void SubmitAllLeaderboardTimes() {
		for (int i = 0; i < playLeaderboardKeys.Length; i++) {
			AVGooglePlayInterface.UpdateLeaderboard(playLeaderboardKeys[i], 100000f);
		}
	}
}
