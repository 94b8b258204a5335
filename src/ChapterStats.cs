using UnityEngine;

// The unlock requirements of the six chapters and the saving of a chapter's stars
public class ChapterStats : MonoBehaviour{
	public ButtonPlayChapter[] chapterButtons;
	// stars needed from the earlier chapters, -1 for none
	public int[] starRequirement = {
		-1, -1, 4, 7, 10, 13
	};
	// coin gun needed, -1 for none
	public int[] weaponRequirement = {
		-1, -1, -1, 2, -1, 4
	};
	public bool[] silencerRequirement = {
		false, false, false, false, true, false
	};
	
	// saves the chapter's stars once all six missions are won
	public void SetChapter(){
		// the chapter gets the lowest stars of its missions
		int stars = 3;
		for(int i=0;i<6;i++){
			int missionStars = GameManager.Instance.missionButtons[i].GetStars();
			// a mission not won yet
			if(missionStars <= 0){
				return;
			}
			if(missionStars < stars){
				stars = missionStars;
			}
		}
		chapterButtons[LevelConstant.chapterID].SetStars(stars);
		AchievementHandler.achivementHandler.CompleteChapter(stars, LevelConstant.chapterID);
	}
}
