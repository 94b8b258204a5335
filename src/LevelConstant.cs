using UnityEngine;

// The level constant class includes values for the current chapter and level/mission
public class LevelConstant {
	// chapter id
	public static int chapterID = 0;
	// level id
	public static int levelID = 0;
	// mission id
	public static int missionLevelID = 0;
}
