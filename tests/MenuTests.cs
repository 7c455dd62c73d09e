/*
 * Exercises the game's menu manager, bullet allotment, loss countdown, rotating offers, fade,
 * camera sizing, rating prompt, reminder and analytics on a fresh level per test. Most tests seed
 * stored values in PlayerPrefs before the first step, drive the level by steps or direct calls,
 * and then read canvases, texts and stored values back. Timed behaviour is checked by waiting just
 * short of a deadline and then just past it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The session, the bullets, the countdown, the menus and the services.</summary>
public class MenuTests : LevelTest
{
    /// <summary>
    /// Covers only these ten canvases, so the exit dialog, progress bar, level completion and
    /// congratulations canvases are checked one by one where needed.
    /// </summary>
    Canvas[] Main => new[] { Menu.CanStartScreen, Menu.CanLossScreen, Menu.CanCountDownScreen, Menu.CanCurrentScore, Menu.CanBulletsAndWind,
        Menu.CanAboutUs, Menu.CanRateMessage, Menu.CanRateQuestion, Menu.CanGuide, Menu.CanCheckInternetConnection };

    /// <summary>
    /// Every canvas in the main list must be enabled exactly when it is named here, so an extra
    /// visible canvas fails as surely as a missing one.
    /// </summary>
    void AssertOnly(params Canvas[] on)
    {
        foreach (Canvas canvas in Main)
            Assert.Equal(on.Contains(canvas), canvas.enabled);
    }

    /// <summary>
    /// Single throws unless exactly one of the three offer buttons is active, so this also checks
    /// that offers never overlap.
    /// </summary>
    string Offer => new[] { Menu.BtnWatchAnAd, Menu.BtnFacebookInvite, Menu.BtnBuy10Bullets }.Single(b => b.gameObject.activeSelf).gameObject.name;

    [Fact]
    public void StartShowsTheStartScreenAndLoadsTheSavedLevel()
    {
        // The stored best score must reach the start screen text on the first step, with the exit
        // dialog hidden and build index 2 active.
        PlayerPrefs.SetInt("Tank_Bang_High_Score", 7);
        level.Step();
        AssertOnly(Menu.CanStartScreen);
        Assert.Equal("7", Menu.TextHighscoreStart.text);
        Assert.False(Menu.CanExitGame.enabled);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BulletsComeFromTheSavedAllotmentAndRewards()
    {
        // The saved allotment of 4 sets the starting count; the three rewards add 5, 7 and 13 for
        // 29, the next level brings it to 33, and a replay falls back to the allotment of 4.
        PlayerPrefs.SetInt("Tank_Bang_Cannon_Add", 4);
        level.Step();
        Assert.Equal(4, Bullets.NumOfBullets);
        Bullets.AddBulletsWatchAnAdd();
        Bullets.AddBulletsFacebookInvite();
        Bullets.AddBulletsFromContinue1();
        Assert.Equal(4 + 5 + 7 + 13, Bullets.NumOfBullets);
        Bullets.AddBulletsNextLevel();
        Assert.Equal(33, Bullets.NumOfBullets);
        Bullets.AddBulletsOnGameReplay();
        Assert.Equal(4, Bullets.NumOfBullets);
    }

    [Fact]
    public void LastShellStartsTheCountdownThenTheLossScreen()
    {
        // With the save point at 7 and a stored best of 4, a loss is expected to store and show 6
        // as both the best and the current score.
        PlayerPrefs.SetInt("SavePoint", 7);
        PlayerPrefs.SetInt("Tank_Bang_High_Score", 4);
        level.Play();
        // Leaving one bullet makes this shot the last, so the countdown starts once the shell
        // lands.
        Bullets.NumOfBullets = 1;
        Fire();
        StepUntilLanded();
        level.Step();
        AssertOnly(Menu.CanCountDownScreen);
        Assert.Equal("5", level.Get<__CountDownScript>(level.GameManObj).CountDownNumber.text);
        Assert.Equal("BtnWatchAnAd", Offer);

        // The loss screen is still hidden at 4.9 s and shown by 5.1 s, which fixes the countdown
        // from "5" at about five seconds.
        Wait(4.9f);
        Assert.False(Menu.CanLossScreen.enabled);
        Wait(0.2f);
        AssertOnly(Menu.CanLossScreen);
        Assert.Equal(6, PlayerPrefs.GetInt("Tank_Bang_High_Score", 1));
        Assert.Equal("6", Menu.TextHighscoreLoss.text);
        Assert.Equal("6", Menu.TextCurrentScoreLoss.text);
        Assert.True(Menu.BtnBuyContainerActive.activeSelf);
        // Another 0.8 s after the loss screen, the scene named Level1 is expected to be loaded.
        Wait(0.8f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LossKeepsAHigherScoreAndALargerAllotmentShowsTheInactiveContainer()
    {
        // A stored best of 8 exceeds any new score here and is kept, and an allotment of 4 swaps
        // in the inactive buy container.
        PlayerPrefs.SetInt("Tank_Bang_High_Score", 8);
        PlayerPrefs.SetInt("Tank_Bang_Cannon_Add", 4);
        level.Step();
        Menu.ShowCanlossMenu();
        Assert.Equal("8", Menu.TextHighscoreLoss.text);
        Assert.False(Menu.BtnBuyContainerActive.activeSelf);
        Assert.True(Menu.BtnBuyContainerInActive.activeSelf);
    }

    [Fact]
    public void OffersTakeTurnsAndTheAdOfflineShowsTheNotice()
    {
        level.Step();
        // The connection is marked unreachable before the offers cycle, so only the ad offer is
        // expected to raise the connection notice.
        Application.internetReachability = NetworkReachability.NotReachable;
        var offers = new string[3];
        var offline = new bool[3];
        // Three countdowns in a row rotate the offer from the ad to the invite to the purchase.
        for (int i = 0; i < 3; i++)
        {
            Menu.ShowCanCountDown();
            offers[i] = Offer;
            offline[i] = Menu.CanCheckInternetConnection.enabled;
        }
        Assert.Equal(new[] { "BtnWatchAnAd", "BtnFacebookInvite", "BtnBuy10Bullets" }, offers);
        Assert.Equal(new[] { true, false, false }, offline);
    }

    [Fact]
    public void MenuScreensShowTheirCanvases()
    {
        // Gameplay shows only the score and bullets canvases, starting at 3 bullets and a score of
        // 1.
        level.Play();
        AssertOnly(Menu.CanCurrentScore, Menu.CanBulletsAndWind);
        Assert.Equal("3", Menu.TextBullets.text);
        Assert.Equal("1", Menu.TextCurrentScoreGameplay.text);
        Menu.ShowAboutUs();
        AssertOnly(Menu.CanAboutUs);
        Menu.ShowCanRateQuestion();
        AssertOnly(Menu.CanRateQuestion);
        Menu.ShowCanRateMessage();
        AssertOnly(Menu.CanRateMessage);
        Menu.ShowCanCheckInternetConnection();
        AssertOnly(Menu.CanCheckInternetConnection);

        Menu.ShowCanProgressBar();
        Assert.True(Menu.CanProgressBar.enabled);
        // The guide keeps the gameplay canvases visible and hides the progress bar shown just
        // before it.
        Menu.ShowCanGuides();
        AssertOnly(Menu.CanGuide, Menu.CanCurrentScore, Menu.CanBulletsAndWind);
        Assert.False(Menu.CanProgressBar.enabled);
        Menu.ShowGuide4();
        var pages = new[] { Menu.PanelGuide1, Menu.PanelGuide2, Menu.PanelGuide3, Menu.PanelGuide4, Menu.PanelGuide5, Menu.PanelGuide6 };
        Assert.Equal(new[] { false, false, false, true, false, false }, pages.Select(p => p.activeSelf));

        // At the default save point the ten-level pop-up is expected to read "Level 1".
        Menu.ShowTenLevelCompletionPopUp();
        Assert.True(Menu.CanLevelCompletion.enabled);
        Assert.Equal("Level 1", Menu.TextLevelTens.text);
        Menu.ShowCongratulationsMessage();
        Assert.True(Menu.CanCongratulations.enabled);
        Menu.ShowFacebookInviteButton();
        Assert.Equal("BtnFacebookInvite", Offer);
    }

    [Fact]
    public void GuideToggleShowsWhatIsStored()
    {
        level.Step();
        // The toggle starts off, and after CheckIfGuideWillShowAgain stores it as on, reopening
        // the guide restores it even though it was switched off by hand.
        Menu.ShowGuide6();
        Assert.False(Menu.DontShowGuide.isOn);
        Menu.DontShowGuide.isOn = true;
        Menu.CheckIfGuideWillShowAgain();
        Menu.DontShowGuide.isOn = false;
        Menu.ShowGuide6();
        Assert.True(Menu.DontShowGuide.isOn);
    }

    [Fact]
    public void BackKeyOpensTheExitDialogAndExitQuits()
    {
        level.Step();
        // Escape is the back key here; one step after it is pressed the exit dialog opens.
        Input.SetKeyDown(KeyCode.Escape);
        level.Step();
        Assert.True(Menu.CanExitGame.enabled);
        Menu.HideExitMenu();
        Assert.False(Menu.CanExitGame.enabled);
        Menu.ExitApplication();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void FadeMovesTheAlphaAtItsSpeed()
    {
        level.Step();
        // After one frame the alpha has dropped from 1 by 0.8 per second, BeginFade(1) returns
        // that same speed, and half a second later the alpha is back at exactly 1.
        Assert.Equal(1 - 0.8f * Level.FrameTime, GUI.color.a, 4);
        Assert.Equal(0.8f, level.Get<__Fade>(level.GameManObj).BeginFade(1));
        Wait(0.5f);
        Assert.Equal(1, GUI.color.a);
    }

    [Fact]
    public void ViewWidthIsFixed()
    {
        level.Step();
        // The orthographic size is 15.5 divided by the aspect ratio, so half the view width stays
        // at 15.5 world units on any screen; the left limit sits 9 units below that size.
        float size = 15.5f / (Screen.width / (float)Screen.height);
        Assert.Equal(size, Camera.main.orthographicSize);
        Assert.Equal(size - 9, level.CamLeftLimit.transform.position.y, 4);
    }

    [Theory]
    [InlineData(10, 1, true), InlineData(10, 9, false), InlineData(11, 1, false)]
    public void RatingAsksOnANewMultipleOfNine(int savePoint, int lastChecked, bool asks)
    {
        PlayerPrefs.SetInt("SavePoint", savePoint);
        PlayerPrefs.SetInt("LastLevelToCheckRating", lastChecked);
        level.Play();
        Wait(0.8f);
        Assert.Equal(asks, Menu.CanRateQuestion.enabled);
        Assert.Equal(asks ? 9 : lastChecked, PlayerPrefs.GetInt("LastLevelToCheckRating", 1));
        Assert.Equal(!asks, level.Get<__AimingScript>(level.AimingTarget).AimingSheetShowable);
    }

    [Fact]
    public void ReminderIsScheduledToRepeat()
    {
        level.Step();
        var reminder = UTNotifications.Manager.Instance.scheduled.Last();
        Assert.Equal("You Have 49 Battles Left", reminder.title);
        // The reminder repeats every 23 hours, 82,800 seconds, and first fires between 59 minutes
        // and one hour from now.
        Assert.Equal(23 * 3600, reminder.intervalSeconds);
        Assert.InRange(reminder.firstTime - DateTime.UtcNow, TimeSpan.FromMinutes(59), TimeSpan.FromHours(1));
    }

    [Fact]
    public void AnalyticsSendsTheCounters()
    {
        level.Step();
        var analytics = level.Get<__Analytics>(level.GameManObj);
        analytics.AddReplayTimes();
        analytics.AddReplayTimes();
        analytics.AddWatchAnAd();
        analytics.AddFacebook();
        analytics.AddNumberOfFacebookBtnClicks();
        analytics.AddContainerClicks();
        // Console output is captured only around SendAnalytics and then sent back to standard
        // output, so other tests keep their output.
        var output = new StringWriter();
        Console.SetOut(output);
        analytics.SendAnalytics();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains($"Analytics: Game Data Level Name=1, Number of Replays=2, Time Spent Playing={Time.realtimeSinceStartup}, Number of Watch an Ad=1, "
            + "Number of Facebook Invites=1, Number of Clicks on Invite=1, Number of Container Clicks=1, Container Bullets=0", output.ToString());
    }

    [Fact]
    public void PlayAgainLoadsTheFirstLevel()
    {
        // Play again is expected to load build index 2, the same scene that start-up loads.
        new GameObject("LastLevel").AddComponent<__LastLevelMan>().BtnPlayAgainClicked();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }
}
