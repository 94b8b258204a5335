/*
 * Holds the coin balance, saves it in PlayerPrefs under "Coins" and shows it in a text mesh. Start
 * loads the saved value, and AddCoins and RemoveCoins each update the balance, save it and redraw
 * the text.
 */
using System;
using UnityEngine;

public class CurrencyManager : MonoBehaviour
{
    public tk2dTextMesh coinText;

    private int coinAmount;


    public void AddCoins(int newCoins)
    {

        // Earnings are also added to GameStats.moneyEarned, which RemoveCoins never lowers, so
        // spending does not undo progress toward the money achievement.
        GameStats.moneyEarned += newCoins;
        coinAmount += newCoins;
        // Reaching 10000 earned calls CompleteAchievement every time coins are added, which only
        // awards it once.
        if (GameStats.moneyEarned >= 10000)
        {
            AchievementHandler.achivementHandler.CompleteAchievement(eAchievements.earnMoney);
        }

        PlayerPrefs.SetInt("Coins", coinAmount);
        PlayerPrefs.Save();

        // Adds group separators, so 12345 shows as "12,345" and 0 shows as "0".
        string output = String.Format("{0:#,###0}", coinAmount);
        coinText.text = output;


    }

    public void RemoveCoins(int newCoins)
    {

        coinAmount -= newCoins;
        PlayerPrefs.SetInt("Coins", coinAmount);
        PlayerPrefs.Save();
        string output = String.Format("{0:#,###0}", coinAmount);
        coinText.text = output;

    }

    public int GetCoins()
    {
        return coinAmount;
    }

    // Use this for initialization
    void Start()
    {

        // A missing key reads as 0, so a new player starts with no coins.
        int points = PlayerPrefs.GetInt("Coins");

        coinAmount = points;

        string output = String.Format("{0:#,###0}", points);
        coinText.text = output;
    }

    // Update is called once per frame
    void Update()
    {


    }
}
