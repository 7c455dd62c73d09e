using UnityEngine;

/// <summary>
/// Holds the pause flag and picks the countdown's offer: the ad, the invite and the bullets take
/// turns, one a countdown.
/// </summary>
public class _ManagerScript : MonoBehaviour
{
    public bool paused;
    int NextOffer;

    public void DecideButtonToShow()
    {
        if (NextOffer == 0)
        {
            GetComponent<__ManMenu>().ShowRewardedAdButton();
        }
        else if (NextOffer == 1)
        {
            GetComponent<__ManMenu>().ShowFacebookInviteButton();
        }
        else
        {
            GetComponent<__ManMenu>().ShowBtnBuy10Bullets();
        }
        NextOffer = (NextOffer + 1) % 3;
    }

    /// <summary>
    /// An ad can't be watched offline, so the ad offer shows the offline notice then.
    /// </summary>
    public void CheckIfAdNeedsToBeShown()
    {
        if (GetComponent<__ManMenu>().BtnWatchAnAd.gameObject.activeSelf == true
            && Application.internetReachability == NetworkReachability.NotReachable)
        {
            GetComponent<__ManMenu>().ShowCanCheckInternetConnection();
        }
    }
}
