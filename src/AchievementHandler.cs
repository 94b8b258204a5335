/*
 * Keeps the game's achievement flags in PlayerPrefs, reports unlocks to Google Play, and draws an
 * in-game achievement list. OnEnable publishes the instance through the static field, reads every
 * flag by index, re-sends stored unlocks, builds one list row per text line and tints each row by
 * its flag. Later calls to CompleteAchievement, directly or through CompleteChapter, set a flag,
 * save it and report it. The enum value, the flag index, the Play key position and the list row
 * position are all the same number, so these orders must stay aligned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementHandler : MonoBehaviour
{

    /// <summary>
    /// Google Play IDs indexed by achievement number; this array's length also sets the size of the
    /// flag array.
    /// </summary>
    private static string[] playAchievementKeys = {
		"ACHIEVEMENT_ID_01",
		"ACHIEVEMENT_ID_02",
		"ACHIEVEMENT_ID_03",
		"ACHIEVEMENT_ID_04",
		"ACHIEVEMENT_ID_05",
		"ACHIEVEMENT_ID_06",
		"ACHIEVEMENT_ID_07",
		"ACHIEVEMENT_ID_08",
		"ACHIEVEMENT_ID_09",
		"ACHIEVEMENT_ID_10",
		"ACHIEVEMENT_ID_11",
		"ACHIEVEMENT_ID_12",
		"ACHIEVEMENT_ID_13",
		"ACHIEVEMENT_ID_14",
		"ACHIEVEMENT_ID_15",
		"ACHIEVEMENT_ID_16",
		"ACHIEVEMENT_ID_17",
		"ACHIEVEMENT_ID_18",
		"ACHIEVEMENT_ID_19",
		"ACHIEVEMENT_ID_20",
		"ACHIEVEMENT_ID_21",
		"ACHIEVEMENT_ID_22",
		"ACHIEVEMENT_ID_23"
	};

    private static string[] gameCenterAchievementKeys =
    {
    	"com.torriro.snipershootingpro.chapter1",
    	"com.torriro.snipershootingpro.chapter2",
    	"com.torriro.snipershootingpro.chapter3",
    	"com.torriro.snipershootingpro.chapter4",
    	"com.torriro.snipershootingpro.chapter5",
    	"com.torriro.snipershootingpro.chapter6",
    	"com.torriro.snipershootingpro.chapter1stars",
    	"com.torriro.snipershootingpro.chapter2stars",
    	"com.torriro.snipershootingpro.chapter3stars",
    	"com.torriro.snipershootingpro.chapter4stars",
    	"com.torriro.snipershootingpro.chapter5stars",
    	"com.torriro.snipershootingpro.chapter6stars",
    	"com.torriro.snipershootingpro.firstkill",
    	"com.torriro.snipershootingpro.firstchapterstar",
    	"com.torriro.snipershootingpro.twoshot",
    	"com.torriro.snipershootingpro.protectinnocent",
    	"com.torriro.snipershootingpro.kill50",
    	"com.torriro.snipershootingpro.kill100",
    	"com.torriro.snipershootingpro.earnmoney1",
    	"com.torriro.snipershootingpro.firstgun",
    	"com.torriro.snipershootingpro.allguns",
    	"com.torriro.snipershootingpro.innocentkill",
    	"com.torriro.snipershootingpro.completeachivements"

    };

    /// <summary>
    /// Saved flags use this prefix plus the index as key, so the value 1 for index 4 is stored
    /// under the prefix followed by "4".
    /// </summary>
    private static string achievementKeyPrefix = "0x3x";

    public bool[] achievementsCompleted { get; private set; }
    private List<GameObject> achivementObjects = new List<GameObject>();

    public Transform achivementScrollContent;
    /// <summary>
    /// Set in OnEnable; other classes such as CurrencyManager reach the handler through it, so it
    /// is null until an instance is enabled.
    /// </summary>
    public static AchievementHandler achivementHandler;
    /// <summary>
    /// Chapter number to achievement index for finishing the chapter.
    /// </summary>
    private int[] chapterAchivementID = {
    	0, 1, 2, 3, 4, 5
    };

    /// <summary>
    /// Chapter number to achievement index for finishing it with three or more stars; chapter 2
    /// maps to index 8.
    /// </summary>
    private int[] chapterAchivementStarsID = {
    	6, 7, 8, 9, 10, 11
    };

    void Start()
    {
    }

    void OnEnable()
    {
        achivementHandler = this;
        // The flag array is rebuilt from PlayerPrefs on each enable, and any stored flag is
        // reported to Google Play again.
        achievementsCompleted = new bool[playAchievementKeys.Length];
        for (int i = 0; i < achievementsCompleted.Length; i++)
        {

            achievementsCompleted[i] = (PlayerPrefs.GetInt(achievementKeyPrefix + i) > 0);

            if (achievementsCompleted[i])
            {
                AVGooglePlayInterface.UnlockAchievement(playAchievementKeys[i]);
            }

        }

        // Rows must exist before UpdateAchivement can tint them.
        LoadAchivementList();
        UpdateAchivement();

        bool hasCompletedAll = true;

        // The final index and the completeAllAchievements entry are both left out of the check, so
        // they never block the combined award.
        for (int i = 0; i < achievementsCompleted.Length - 1; i++)
        {
            if (i != (int)eAchievements.completeAllAchievements && achievementsCompleted[i] == false)
            {
                hasCompletedAll = false;
            }
        }

        if (hasCompletedAll)
        {
            CompleteAchievement(eAchievements.completeAllAchievements);
        }
    }


    /// <summary>
    /// With chapterID 2 and 3 stars this awards index 8 and then index 2; fewer stars award only
    /// index 2. chapterID must be 0 to 5.
    /// </summary>
    public void CompleteChapter(int starAmount, int chapterID)
    {

        if (starAmount >= 3)
        {
            CompleteAchievement((eAchievements)chapterAchivementStarsID[chapterID]);
        }
        CompleteAchievement((eAchievements)chapterAchivementID[chapterID]);
    }

    private void UpdateAchivement()
    {

        foreach (GameObject ach in achivementObjects)
        {

            // The row's list position is used as its achievement index.
            if (AchievementCompleted((eAchievements)achivementObjects.IndexOf(ach)))
            {
                ach.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                ach.transform.FindChild("AchivementName").GetComponent<tk2dTextMesh>().color = new Color(0.9f, 0.5f, 0, 1);
                ach.transform.FindChild("AchivementDesc").GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 1);
                ach.transform.FindChild("AchivementLogo").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);

            }
            else
            {
                // Achievements not yet earned are shown at 60% opacity.
                ach.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
                ach.transform.FindChild("AchivementName").GetComponent<tk2dTextMesh>().color = new Color(0.9f, 0.5f, 0, 0.6f);
                ach.transform.FindChild("AchivementDesc").GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 0.6f);
                ach.transform.FindChild("AchivementLogo").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
            }
        }
        // Recomputes the scroll length after rows change, reducing the measured length by 1.4
        // units.
        achivementScrollContent.parent.GetComponent<tk2dUIScrollableArea>().ContentLength = achivementScrollContent.parent.GetComponent<tk2dUIScrollableArea>().MeasureContentLength() - 1.4f;
    }

    void LoadAchivementList()
    {
        // Old rows are destroyed first, so that calling this again does not duplicate entries.
        foreach (GameObject ach in achivementObjects)
        {
            Destroy(ach);
        }

        achivementObjects.Clear();

        TextAsset textDoc = Resources.Load("achivements", typeof(TextAsset)) as TextAsset;
        string[] lines = textDoc.text.Split('\n');
        string line = string.Empty;

        // Starts at 1 to skip the first line of the text asset; each later line must have at least
        // three comma-separated fields.
        for (int i = 1; i < lines.Length; i++)
        {

            line = lines[i];

            string[] linesplit = line.Split(',');
            GameObject ach = (GameObject)Instantiate(Resources.Load("Achivement"));
            ach.transform.parent = achivementScrollContent;
            // Rows stack downward 0.7 units apart, so the third data line (i = 3) sits at y =
            // -1.4.
            ach.transform.localPosition = new Vector3(0, (i - 1) * -0.7f, 0);
            ach.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

            // Field 1 is the name and field 2 the description; field 0 is not read.
            ach.transform.FindChild("AchivementName").GetComponent<tk2dTextMesh>().text = linesplit[1];
            ach.transform.FindChild("AchivementDesc").GetComponent<tk2dTextMesh>().text = linesplit[2];
            achivementObjects.Add(ach);
        }
    }

	public bool AchievementCompleted(eAchievements ach){
		return achievementsCompleted [(int)ach];
	}

    public void CompleteAchievement(eAchievements ach)
    {
        // Already-earned achievements are ignored, so repeated calls do nothing and do not save
        // again.
        if (achievementsCompleted[(int)ach] == false)
        {
            print("Awarding Achivement: " + ach);

            achievementsCompleted[(int)ach] = true;
            PlayerPrefs.SetInt(achievementKeyPrefix + (int)ach, 1);
            PlayerPrefs.Save();
            AVGooglePlayInterface.UnlockAchievement(playAchievementKeys[(int)ach]);

            //Check if we have all achievements
            if (ach != eAchievements.completeAllAchievements)
            {
                for (int i = 0; i < achievementsCompleted.Length - 1; i++)
                {
                    if (i != (int)eAchievements.completeAllAchievements && achievementsCompleted[i] == false)
                    {
                        // Any missing achievement ends the check early.
                        return;
                    }
                }
                //Unlock complete all achievements
                CompleteAchievement(eAchievements.completeAllAchievements);
            }
        }
    }

    /// <summary>
    /// Reports every Play key without touching local flags or PlayerPrefs.
    /// </summary>
    public static void UnlockAllAchievements()
    {
        for (int i = 0; i < playAchievementKeys.Length; i++)
        {
            AVGooglePlayInterface.UnlockAchievement(playAchievementKeys[i]);
        }

    }
}
