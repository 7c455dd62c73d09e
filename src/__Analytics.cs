/*
 * Counts player actions in int fields through the Add methods. SendAnalytics packs those counts,
 * together with the level, the play time and a saved preference, into one Unity Analytics custom
 * event. The counters start at zero and only increase for the life of this component, so each
 * event reports totals rather than increments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class __Analytics : MonoBehaviour
{
    int NumberOfTimesReplayed, NumberOfWatchAnAd, NumberOfFacebookInvitesSuccess,NumberOfContainerClicks,NumberOfFacebookClicks;

    void Start()
    {
    }

    public void SendAnalytics()
    {
        int currentLevel;
        Scene thisScene = SceneManager.GetActiveScene();
        // The build index is offset by one. For example, a scene at build index 3 is reported as
        // level 2.
        currentLevel = thisScene.buildIndex - 1 ;

        string eventName = "Game Data";
        Dictionary<string, object> eventArgs = new Dictionary<string, object>()
	    {
		    { "Level Name", currentLevel },
		    { "Number of Replays", NumberOfTimesReplayed }, 
            { "Time Spent Playing", Time.realtimeSinceStartup },
            { "Number of Watch an Ad", NumberOfWatchAnAd },
            { "Number of Facebook Invites", NumberOfFacebookInvitesSuccess },
            { "Number of Clicks on Invite",NumberOfFacebookClicks },
            {"Number of Container Clicks",NumberOfContainerClicks },
		    { "Container Bullets", PlayerPrefs.GetInt("Tank_Bang_Cannon_Add", 0 ) },
        };// an object with parameters

        // The event is sent under the fixed name "Game Data", with the dictionary keys as its
        // parameter names.
        Analytics.CustomEvent(eventName, eventArgs); //Sends custom event that have already been defined

        Debug.Log("Analytics was called !");
    }
    public void AddFacebook()
    {
        NumberOfFacebookInvitesSuccess++;
    }
    public void AddWatchAnAd()
    {
        NumberOfWatchAnAd++;
    }
    public void AddContainerClicks()
    {
        NumberOfContainerClicks++;
    }
    public void AddReplayTimes()
    {
        NumberOfTimesReplayed++;
    }
    public void AddNumberOfFacebookBtnClicks()
    {
        NumberOfFacebookClicks++;
    }

}
