using UnityEngine;

// The game stats class keeps the player's counters, read back from PlayerPrefs when the game starts
public static class GameStats {
	// missions
	public static int missionFailed = PlayerPrefs.GetInt("missionFailed");
	public static int missionCompleted = PlayerPrefs.GetInt("missionCompleted");
	// money over the player's lifetime
	public static int moneyEarned = PlayerPrefs.GetInt("moneyEarned");
	// shots
	public static int shotsFired = PlayerPrefs.GetInt("shotsFired");
	public static int shotsMissed = PlayerPrefs.GetInt("shotsMissed");
	public static int shotsHit = PlayerPrefs.GetInt("shotsHit");
	// kills
	public static int targetsEliminated = PlayerPrefs.GetInt("targetsEliminated");
	public static int innocentPeopleKilled = PlayerPrefs.GetInt("innocentPeopleKilled");
	// accuracy in percent
	public static int accuracy = PlayerPrefs.GetInt("accuracy");
	
	// writes every counter to PlayerPrefs
	public static void SaveGame(){
		PlayerPrefs.SetInt("missionFailed", missionFailed);
		PlayerPrefs.SetInt("missionCompleted", missionCompleted);
		PlayerPrefs.SetInt("moneyEarned", moneyEarned);
		PlayerPrefs.SetInt("shotsFired", shotsFired);
		PlayerPrefs.SetInt("shotsMissed", shotsMissed);
		PlayerPrefs.SetInt("shotsHit", shotsHit);
		PlayerPrefs.SetInt("targetsEliminated", targetsEliminated);
		PlayerPrefs.SetInt("innocentPeopleKilled", innocentPeopleKilled);
		PlayerPrefs.SetInt("accuracy", accuracy);
		PlayerPrefs.Save();
	}
}
