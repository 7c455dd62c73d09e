/*
 * Holds the player's shot count. Start and replays set it to the saved per-level amount, which
 * defaults to 3. Each shot lowers it by one and refreshes the gameplay text through __ManMenu on
 * the same object. Rewards add fixed amounts: 5 for an ad, 7 for an invite and 13 for a continue.
 * A new level adds the saved amount on top of whatever is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class __ManBullets : MonoBehaviour
{
    public int NumOfBullets;
    int AddedBulletsEachTime;

    // Use this for initialization
    void Start()
    {
        CalculateBulletsOnGamePlay();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region Shooting Bullets
    public void ShootBullets()
    {
        // Nothing here stops the count from going below zero. A call at 0 gives -1.
        NumOfBullets--;
        GetComponent<__ManMenu>().UpdateTextGameplay();
    }
    #endregion

    #region Bullets Countdown & Calculation
    public void CalculateBulletsOnGamePlay()
    {
        AddedBulletsEachTime = PlayerPrefs.GetInt("Tank_Bang_Cannon_Add", 3);
        NumOfBullets = AddedBulletsEachTime;
    }

    public void AddBulletsWatchAnAdd()
    {
        NumOfBullets = NumOfBullets + 5;
    }

    public void AddBulletsFacebookInvite()
    {
        NumOfBullets = NumOfBullets + 7;
    }

    public void AddBulletsNextLevel()
    {
        AddedBulletsEachTime = PlayerPrefs.GetInt("Tank_Bang_Cannon_Add", 3);
        // For example, 2 bullets left plus the default 3 gives 5, while a replay resets the count
        // to exactly 3.
        NumOfBullets = NumOfBullets + AddedBulletsEachTime;
    }

    public void AddBulletsOnGameReplay()
    {
        CalculateBulletsOnGamePlay();
    }

    public void AddBulletsFromContinue1()
    {
        NumOfBullets = NumOfBullets + 13;
    }
    #endregion
}
