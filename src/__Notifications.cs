using UnityEngine;

public class __Notifications : MonoBehaviour 
{
	// Use this for initialization
	public double TimeB4FirstNotification = 1.00;
	void Start () 
	{
		// The manager is initialized here so that it is ready before the notification is
		// scheduled.
		UTNotifications.Manager.Instance.Initialize(false, 0, false);		
		notification();        
    }
		
    private void Update()
    {
    }   

    private void notification()
    {		
        System.DateTime timeToShow = System.DateTime.UtcNow;
        timeToShow = timeToShow.AddHours(TimeB4FirstNotification);
		// The same default high score of 1 as the menus. With no save, it gives 49 levels left.
		int HighScore = PlayerPrefs.GetInt ("Tank_Bang_High_Score", 1) ;
		int LeftLevels = 50 - HighScore;		
		// The first notification fires TimeB4FirstNotification hours from now. It then repeats
		// every 82800 seconds, which is 23 hours. Id 1 is reused on each start.
		UTNotifications.Manager.Instance.ScheduleNotificationRepeating(timeToShow, 82800, "You Have " + LeftLevels + " Battles Left", "Have You Thought About Direct Shot?", 1, null, "tankbang");        
    }   
}
