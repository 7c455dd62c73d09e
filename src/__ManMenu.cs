/*
 * Drives the game's screens by switching Unity canvases on and off and filling their labels from
 * saved preferences and the active scene. Each Show method enables one screen and disables the
 * others it lists, so the last call decides what is visible. The level number shown and saved is
 * the active scene's build index minus one, and the best level is kept in PlayerPrefs under
 * "Tank_Bang_High_Score" with a default of 1. Start shows the start screen and then loads the
 * scene stored as "SavePoint". The loss screen saves the high score and later returns to "Level1"
 * through a fade coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class __ManMenu : MonoBehaviour {

	/// <summary>
	/// Each screen is a whole Canvas shown or hidden through its enabled flag rather than by
	/// deactivating its GameObject.
	/// </summary>
	public Canvas CanStartScreen;
	public Canvas CanLossScreen;
	public Canvas CanCountDownScreen;
	public Canvas CanCurrentScore;
	public Canvas CanBulletsAndWind;
	public Canvas CanAboutUs;
	public Canvas CanRateQuestion;
	public Canvas CanRateMessage;
	public Canvas CanGuide;
	public Canvas CanCongratulations;
	public Canvas CanLevelCompletion;

	/// <summary>
	/// Guide pages inside CanGuide; the ShowGuide methods keep exactly one of them active.
	/// </summary>
	public GameObject PanelGuide1;
	public GameObject PanelGuide2;
	public GameObject PanelGuide3;
	public GameObject PanelGuide4;
	public GameObject PanelGuide5;
	public GameObject PanelGuide6;

	public Canvas CanProgressBar;
	public Canvas CanExitGame;
	public Canvas CanCheckInternetConnection;

	/// <summary>
	/// Set from the stored "ShowGuide" value in ShowGuide6 and read back by
	/// CheckIfGuideWillShowAgain.
	/// </summary>
	public Toggle DontShowGuide;

	public Text TextBullets;
	public Text TextBulletsShadow;
	public Text TextWind;
	public Text TextHighscoreLoss;
	public Text TextHighscoreStart;
	public Text TextCurrentScoreGameplay;
	public Text TextCurrentScoreLoss;
	public Text TextHighScoreStartShadow;
	public Text TextLevelTens;

	public Button BtnWatchAnAd;
    /// <summary>
    /// Two alternatives for the same purchase slot; DecideContainerBtn activates one and
    /// deactivates the other.
    /// </summary>
    public GameObject BtnBuyContainerActive;
    public GameObject BtnBuyContainerInActive;


    public Button BtnFacebookInvite;
	public Button BtnBuy10Bullets;

	// Use this for initialization
	void Start () 
	{		
		ShowCanStartGame();
		// ShowCanStartGame never touches the exit canvas, so it is hidden here separately.
		HideExitMenu();	
		HideCanCheckInternetConnection();
		
		// With no saved point, build index 2 is loaded, which counts as level 1 under the
		// index-minus-one rule.
		int LastPoint = PlayerPrefs.GetInt("SavePoint", 2);
		
		SceneManager.LoadScene(LastPoint);		
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		// On Android the back button is reported as Escape, so either opens the exit confirmation
		// canvas.
		if(Input.GetKeyDown(KeyCode.Escape))	
		{
			ShowExitMenu();
		}
	}

	public void ShowCanStartGame()
	{
		CanStartScreen.enabled = true;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = false;
		CanBulletsAndWind.enabled = false;		
		CanAboutUs.enabled = false;
		CanRateMessage.enabled = false;
		CanRateQuestion.enabled = false;
		CanGuide.enabled = false;
		CanCheckInternetConnection.enabled = false;
		CanCongratulations.enabled = false;
		CanLevelCompletion.enabled = false;

		// Refreshes the high-score labels each time the start screen opens, so a score saved by
		// SaveHighScore appears.
		UpdateTextStartGame();
	}
	
	public void ShowCanGameplay()
	{
		CanStartScreen.enabled = false;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = true;
		CanBulletsAndWind.enabled = true;
		CanAboutUs.enabled = false;
		CanRateMessage.enabled = false;
		CanRateQuestion.enabled = false;
		CanGuide.enabled = false;

		UpdateTextGameplay();
	}
	
	/// <summary>
	/// Unlike the other Show methods, this one also calls into _ManagerScript, which must sit on
	/// this same GameObject for GetComponent to find it.
	/// </summary>
	public void ShowCanCountDown()
	{
		CanStartScreen.enabled = false;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = true;
		CanCurrentScore.enabled = false;
		CanBulletsAndWind.enabled = false;		
		CanAboutUs.enabled = false;
		CanRateMessage.enabled = false;
		CanRateQuestion.enabled = false;
		CanGuide.enabled = false;
		CanCheckInternetConnection.enabled = false;
		GetComponent<_ManagerScript>().DecideButtonToShow();
		GetComponent<_ManagerScript>().CheckIfAdNeedsToBeShown();
	}
	
	public void ShowCanlossMenu()
	{
		// Saving runs before UpdateTextLossScreen, so the loss screen already shows a new best
		// level reached in this scene.
		SaveHighScore();
		DecideContainerBtn ();

		CanStartScreen.enabled = false;
		CanLossScreen.enabled = true;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = false;
		CanBulletsAndWind.enabled = false;		
		CanAboutUs.enabled = false;
		CanRateMessage.enabled = false;
		CanRateQuestion.enabled = false;
		CanGuide.enabled = false;
		CanCheckInternetConnection.enabled = false;
		UpdateTextLossScreen();		
		// The coroutine runs on this MonoBehaviour, so it stops if the object is disabled or
		// destroyed before the fade time passes.
		StartCoroutine(BackToFirstMenu());
	}
	
	public void ShowAboutUs()
	{
		CanStartScreen.enabled = false;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = false;
		CanBulletsAndWind.enabled = false;		
		CanAboutUs.enabled = true;
		CanRateMessage.enabled = false;
		CanRateQuestion.enabled = false;
		CanGuide.enabled = false;
		CanCheckInternetConnection.enabled = false;
	}
	
	public void ShowCanRateMessage()
	{
		CanStartScreen.enabled = false;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = false;
		CanBulletsAndWind.enabled = false;		
		CanAboutUs.enabled = false;
		CanRateMessage.enabled = true;
		CanRateQuestion.enabled = false;
		CanGuide.enabled = false;
		CanCheckInternetConnection.enabled = false;
	}
	
	public void ShowCanRateQuestion()
	{
		CanStartScreen.enabled = false;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = false;
		CanBulletsAndWind.enabled = false;		
		CanAboutUs.enabled = false;
		CanRateMessage.enabled = false;
		CanRateQuestion.enabled = true;
		CanGuide.enabled = false;
		CanCheckInternetConnection.enabled = false;
	}
	
	public void ShowCanGuides()
	{
		// The guide opens on page one over the score and bullet canvases, which stay enabled
		// behind it.
		HideCanProgressBar();
		CanStartScreen.enabled = false;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = true;
		CanBulletsAndWind.enabled = true;		
		CanAboutUs.enabled = false;
		CanRateMessage.enabled = false;
		CanRateQuestion.enabled = false;
		CanGuide.enabled = true;
		CanCheckInternetConnection.enabled = false;
		ShowGuide1();
	}
	
	public void ShowCanProgressBar()
	{	
		CanProgressBar.enabled = true;	
	}
	public void HideCanProgressBar()
	{		
		CanProgressBar.enabled = false;	
	}

	/// <summary>
	/// Every ShowGuide method sets all six panels explicitly, so pages can be opened in any order
	/// without leftovers from the previous one.
	/// </summary>
	public void ShowGuide1()
	{
		PanelGuide1.SetActive(true);
		PanelGuide2.SetActive(false);
		PanelGuide3.SetActive(false);
		PanelGuide4.SetActive(false);
		PanelGuide5.SetActive(false);
		PanelGuide6.SetActive(false);
	}

	public void ShowGuide2()
	{
		PanelGuide1.SetActive(false);
		PanelGuide2.SetActive(true);
		PanelGuide3.SetActive(false);
		PanelGuide4.SetActive(false);
		PanelGuide5.SetActive(false);
		PanelGuide6.SetActive(false);
	}

	public void ShowGuide3()
	{
		PanelGuide1.SetActive(false);
		PanelGuide2.SetActive(false);
		PanelGuide3.SetActive(true);
		PanelGuide4.SetActive(false);
		PanelGuide5.SetActive(false);
		PanelGuide6.SetActive(false);
	}

	public void ShowGuide4()
	{
		PanelGuide1.SetActive(false);
		PanelGuide2.SetActive(false);
		PanelGuide3.SetActive(false);
		PanelGuide4.SetActive(true);
		PanelGuide5.SetActive(false);
		PanelGuide6.SetActive(false);
	}

	public void ShowGuide5()
	{
		PanelGuide1.SetActive(false);
		PanelGuide2.SetActive(false);
		PanelGuide3.SetActive(false);
		PanelGuide4.SetActive(false);
		PanelGuide5.SetActive(true);
		PanelGuide6.SetActive(false);
	}

	public void ShowGuide6()
	{
		PanelGuide1.SetActive(false);
		PanelGuide2.SetActive(false);
		PanelGuide3.SetActive(false);
		PanelGuide4.SetActive(false);
		PanelGuide5.SetActive(false);
		PanelGuide6.SetActive(true);
		// The toggle is off for the default of 0 and on for the value 1 written by
		// CheckIfGuideWillShowAgain.
		if (PlayerPrefs.GetInt("ShowGuide", 0) <= 0) {
			DontShowGuide.isOn = false;
		} 
		else
		{
			DontShowGuide.isOn = true ;
		}
	}

	public void ShowCanCheckInternetConnection()
	{ 
		CanCheckInternetConnection.enabled = true;  
		CanStartScreen.enabled = false;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = false;
		CanBulletsAndWind.enabled = false;		
		CanAboutUs.enabled = false;
		CanRateMessage.enabled = false;
		CanRateQuestion.enabled = false ;
		CanGuide.enabled = false ;
	}
	public void ShowTenLevelCompletionPopUp()
	{
        // The label is filled before the canvas is enabled, so the popup opens with the current
        // level.
        UpdateTextLevelTens();
        CanLevelCompletion.enabled = true;
    }
    public void HideTenLevelCompletionPopUp()
    {        
        CanLevelCompletion.enabled = false;
    }

    public void HideCanCheckInternetConnection()
    {        
        CanCheckInternetConnection.enabled = false;        
    }
    public void UpdateTextGameplay()
	{
		// The count comes from __ManBullets on this GameObject; the label and its shadow copy get
		// the same text so they stay matched.
		TextBullets.text = GetComponent<__ManBullets>().NumOfBullets.ToString();
		TextBulletsShadow.text = GetComponent<__ManBullets>().NumOfBullets.ToString();

        // Build index 0 or 1 is shown as "1"; otherwise, for example, index 5 shows 4.
        if (SceneManager.GetActiveScene().buildIndex > 1)
        {
            TextCurrentScoreGameplay.text = (SceneManager.GetActiveScene().buildIndex - 1).ToString();
        }
        else {
            TextCurrentScoreGameplay.text = "1";

        }
    }
    public void UpdateTextStartGame()
    {
        // The default of 1 matches SaveHighScore, so a fresh install shows 1.
        TextHighscoreStart.text = PlayerPrefs.GetInt("Tank_Bang_High_Score", 1).ToString();
        TextHighScoreStartShadow.text = PlayerPrefs.GetInt("Tank_Bang_High_Score", 1).ToString();
    }

	public void UpdateTextLossScreen()
	{		
		TextHighscoreLoss.text = PlayerPrefs.GetInt("Tank_Bang_High_Score", 1).ToString();
		// Uses build index minus one directly; build index 6 shows 5.
		TextCurrentScoreLoss.text = "" + (SceneManager.GetActiveScene().buildIndex - 1);
	}

	/// <summary>
	/// Hides only these six canvases, leaving the rate, guide and other canvases as they were.
	/// </summary>
	public void CountDown()
	{
		CanStartScreen.enabled = false;
		CanLossScreen.enabled = false;
		CanCountDownScreen.enabled = false;
		CanCurrentScore.enabled = false;
		CanBulletsAndWind.enabled = false;		
		CanAboutUs.enabled = false;
	}

	public void SaveHighScore()
	{
		// Writes only on a strict increase; a stored 3 and build index 6 give 5, which replaces
		// it, while an equal value leaves the key unchanged.
		if(PlayerPrefs.GetInt("Tank_Bang_High_Score", 1) < SceneManager.GetActiveScene().buildIndex - 1)
		{
			PlayerPrefs.SetInt("Tank_Bang_High_Score", SceneManager.GetActiveScene().buildIndex - 1);	
		}		
	}

	public IEnumerator BackToFirstMenu()
	{		
		// BeginFade's return value is used as the wait in seconds, so the scene change happens
		// after that time.
		var fadeTime = GetComponent<__Fade>().BeginFade(1);

		yield return new WaitForSeconds(fadeTime);
		// Loaded by scene name, whereas Start loads by build index.
		SceneManager.LoadScene ("Level1");
	}

	public void ShowExitMenu()
	{
        CanExitGame.enabled = true;
    }

	public void HideExitMenu()
	{		
		CanExitGame.enabled = false;
	}

	public void ExitApplication()
	{		
		// Application.Quit is ignored while running in the Unity editor.
		Application.Quit();
	}
	
	public void CheckIfGuideWillShowAgain()
	{
		// Only a checked toggle writes anything; an unchecked one leaves a stored 1 in place, so
		// this method cannot turn the guide back on.
		if(DontShowGuide.isOn)
		{
			PlayerPrefs.SetInt("ShowGuide", 1);
		}
	}

	/// <summary>
	/// The three offer buttons exclude each other; each of these Show methods activates one and
	/// deactivates the other two.
	/// </summary>
	public void ShowBtnBuy10Bullets()
	{
		BtnBuy10Bullets.gameObject.SetActive(true);
		BtnFacebookInvite.gameObject.SetActive(false);
		BtnWatchAnAd.gameObject.SetActive(false);

		Debug.Log("BtnBuy10Bullets  === ");
	}

	public void ShowFacebookInviteButton()
	{
		BtnFacebookInvite.gameObject.SetActive(true);
		BtnBuy10Bullets.gameObject.SetActive(false);
		BtnWatchAnAd.gameObject.SetActive(false);

		Debug.Log("BtnFacebookInvite  === ");
	}

	public void ShowRewardedAdButton()
	{
		BtnFacebookInvite.gameObject.SetActive(false);
		BtnWatchAnAd.gameObject.SetActive(true);
		BtnBuy10Bullets.gameObject.SetActive(false);

		Debug.Log("BtnWatchAnAd  === ");
	}

	public void ShowCongratulationsMessage()
	{
		CanCongratulations.enabled = true;				
	}
	public void HideCongratulationsMessage()
	{        
		CanCongratulations.enabled = false;		
	}
    public void UpdateTextLevelTens ()
    {
        // Same level rule as the other labels; build index 11 gives "Level 10".
        int CurrentScore = SceneManager.GetActiveScene().buildIndex - 1;
        TextLevelTens.text = "Level "+CurrentScore;        
    }

    public void DecideContainerBtn()
    {
        // Defaults to 3 when nothing is stored, which selects the active button.
        int ContainerBullets = PlayerPrefs.GetInt("Tank_Bang_Cannon_Add", 3);

        // A stored 4 shows the inactive button, while 3 or below shows the active one.
        if (ContainerBullets > 3)
        {
            DeactivateContainerBtn();
        }
        else
        {
            ShowActiveContainerBtn();
        }
    }

    public void ShowActiveContainerBtn ()
    {
        BtnBuyContainerActive.SetActive(true);
        BtnBuyContainerInActive.SetActive(false);
    }

    public void DeactivateContainerBtn()
    {
        BtnBuyContainerActive.SetActive(false);
        BtnBuyContainerInActive.SetActive(true);
    }

}
