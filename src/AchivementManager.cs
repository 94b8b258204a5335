/*
 * Wires two buttons to the Google Play achievements screen: both get the same sprite and the same
 * release handler, which opens the list if the player is signed in and otherwise starts sign-in.
 */
using System;
using UnityEngine;

public class AchivementManager : MonoBehaviour
{
    public ButtonHandler showAchivements;
    public ButtonHandler showAchivements2;

    void Start()
    {
        showAchivements.GetComponent<tk2dSprite>().SetSprite("buttongoogle");
        showAchivements2.GetComponent<tk2dSprite>().SetSprite("buttongoogle");

        showAchivements.buttonReleaseEvent += ShowAchivement;
        showAchivements2.buttonReleaseEvent += ShowAchivement;

    }

    private void ShowAchivement(object sender, EventArgs e)
    {
        if (AVGooglePlayInterface.IsSignedIn())
        {
            AVGooglePlayInterface.ShowAchievements();
        }
        else
        {
            // Sign-in is started without a callback, so the player must press the button again
            // after signing in.
            AVGooglePlayInterface.Instance.SignIn(null);
        }
    }

    void Update()
    {

    }
}
