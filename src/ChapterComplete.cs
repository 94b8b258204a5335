/*
 * Fills the chapter results screen on each enable after the first. It shows each mission's fail
 * count, stars and restart marker, plus the chapter's star total, which can grant the first
 * three-star achievement. Fail counts are indexed by level relative to the chapter's first level,
 * chapterID*6.
 */
using UnityEngine;

public class ChapterComplete : MonoBehaviour
{
	[System.Serializable]
	public class Star{
		public GameObject[] starObjects;
	}
	
	public GameObject[] chapterRestarts;
	public ButtonMissionSelect[] missionButtons;
	public tk2dTextMesh[] chapterFailures;
	public int[] chapterFails;
	public ButtonPlayLevel buttonPlayNext;
	public ButtonPlayChapter[] buttonPlayChapter;
	public GameObject[] starObjects;	
	public GameObject[] starParents;	
	public Star[] missionStarsObjects;	
	public bool hasLoaded;
	
	void Start()
	{
	}
	
	/// <summary>
	/// The index is the level's position in its chapter. For example, level 14 in chapter 2 maps to
	/// 14-12 = 2.
	/// </summary>
	public void IncreaseFails(int levelID){
		chapterFails[levelID-(LevelConstant.chapterID*6)]++;
	}
	
	public int GetFails(int levelID){
		return chapterFails[levelID-(LevelConstant.chapterID*6)];
	}
	
	public void ResetLevelFail(int levelID){
		chapterFails[levelID-(LevelConstant.chapterID*6)] = 0;
	}
	
	public void ResetFails(){
		for(int i=0;i<chapterFails.Length;i++){
			chapterFails[i] = 0;
		}
	}	
	
	void OnEnable(){
		if(!hasLoaded){
			hasLoaded = true;
		}
		else{
			for(int i=0;i<chapterFailures.Length;i++){
				chapterFailures[i].text = chapterFails[i].ToString();
				// Star j is lit when the mission has more than j stars, so 2 stars light stars 0
				// and 1.
				for(int j=0;j<3;j++){
					if((missionButtons[i].GetStars()-1) >= j){
						missionStarsObjects[i].starObjects[j].SetActive(true);																	
					}
					else{
						missionStarsObjects[i].starObjects[j].SetActive(false);																										
					}
				}
				// Fewer than three stars shows the restart marker instead of the star row.
				if(missionButtons[i].GetStars() != 3){
					chapterRestarts[i].SetActive(true);
					starParents[i].SetActive(false);
				}
				else{
					chapterRestarts[i].SetActive(false);
					starParents[i].SetActive(true);
				}
			}
			// The chapter's stars from the latest SetStars. 3 or more grants the first three-star
			// achievement.
			int stars = buttonPlayChapter[LevelConstant.chapterID].lastStars;
			if(stars >= 3){
				AchievementHandler.achivementHandler.CompleteAchievement(eAchievements.firstThreeStar);
			}
			for(int i=0;i<starObjects.Length;i++){
				if((stars-1) >= i){
					starObjects[i].SetActive(true);																	
				}
				else{
					starObjects[i].SetActive(false);																										
				}
			}
		}
	}
	
	void Update()
	{
	}
}
