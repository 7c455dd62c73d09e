/*
 * Runs a visible countdown. WaitAndSwitchMenu sets Timer1 to 6 and shows the countdown menu.
 * Update then lowers Timer1 each frame and writes its floor to both texts. While Timer1 is between
 * 0.8 and 1, it calls ShowCanlossMenu each frame. Once Timer1 leaves that range downward, it is
 * pinned at -1 and stops changing.
 */
using UnityEngine;
using UnityEngine.UI;

public class __CountDownScript : MonoBehaviour
{
    float Timer1;

    public Text CountDownNumber, CountDownNumberShadow; //Text Objects
    public Image ImageOne;
    Animator AnimSpin;

    void Start()
    {
        AnimSpin = ImageOne.GetComponent<Animator>();
    }

    void Update()
    {
        // Trace from 6: the texts show 5, 4, 3, 2 and 1, then 0 during the 0.8 to 1 window, then
        // -1. A frame that steps from above 1 to below 0.8 skips the window entirely.
        if (Timer1 > 1f)
        {
            Timer1 -= Time.deltaTime;
            
        }
        else if (Timer1 < 1f && Timer1 > 0.8f)
        {
            Timer1 -= Time.deltaTime;
            GetComponent<__ManMenu>().ShowCanlossMenu();
        }else
        {
            // Also catches the starting value of 0, so before any countdown the texts read -1.
            Timer1 = -1f;

            
        }

        CountDownNumber.text = Mathf.Floor(Timer1).ToString();
        CountDownNumberShadow.text = Mathf.Floor(Timer1).ToString();

    }

    public void WaitAndSwitchMenu()
    {
       
        Timer1 = 6f;
        GetComponent<__ManMenu>().ShowCanCountDown();
       Debug.Log("this.GetComponent<__ManMenu>().ShowCanCountDown();");
    }

    public void EndTimer()
    {
        Timer1 = -1f;
    }
}
