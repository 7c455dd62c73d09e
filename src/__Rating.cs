/*
 * Asks for a rating at regular levels. Start reads the level as build index minus one and the last
 * level already asked at, then runs CheckIfRateNeedsToBeCalled, which halts shooting and aiming
 * and opens the rate question through the __ManMenu on the object tagged "GameManObj".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class __Rating : MonoBehaviour {

	GameObject ManScripts;
	GameObject ManBullet;
	GameObject ManTarget;
	public int NumOfLvlToCheck = 9;


	// Use this for initialization
	void Start ()
	{
		ManScripts = GameObject.FindGameObjectWithTag("GameManObj");
		ManBullet = GameObject.FindGameObjectWithTag("Bullet");
		ManTarget = GameObject.FindGameObjectWithTag("AimingTarget");
		LastLevelToCheckRating = PlayerPrefs.GetInt ("LastLevelToCheckRating", 1);
		CurrentLevel = SceneManager.GetActiveScene().buildIndex - 1  ;
		StartCoroutine(CheckIfRateNeedsToBeCalled());
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	int LastLevelToCheckRating;
	int CurrentLevel;


	
	public IEnumerator CheckIfRateNeedsToBeCalled()
	{
		// With NumOfLvlToCheck at 9, build index 10 gives level 9; a stored level below 9 brings
		// up the question.
		if (LastLevelToCheckRating < CurrentLevel && CurrentLevel % NumOfLvlToCheck == 0) 
		{		
			ManBullet.GetComponent<_Bullet_Controls>().StopShootingAfterWin();
			ManTarget.GetComponent<__AimingScript> ().HideAimingSheetShowable();	

			yield return new WaitForSeconds(0.7f);

			ManBullet.GetComponent<_Bullet_Controls>().StopShootingAfterWin();
			ManTarget.GetComponent<__AimingScript> ().HideAimingSheetShowable();	
			// Storing the level stops a replay of it from asking again.
			PlayerPrefs.SetInt ("LastLevelToCheckRating", CurrentLevel);
			ManScripts.GetComponent<__ManMenu> ().ShowCanRateQuestion ();
		} 
		else 
		{
			yield return new WaitForSeconds(0);
		}
	}
}
