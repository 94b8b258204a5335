// The leaderboards, in the same order as the keys in LeaderboardHandler
public enum eLeaderboards {
	levels1_10,
	levels11_20,
	levels21_30,
	levels31_40,
	levels_All
}
