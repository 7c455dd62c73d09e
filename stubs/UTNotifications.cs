// Stand-in for the UTNotifications SDK: no real notification service. It keeps each scheduled
// notification and writes a line for it.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
    public class ScheduledNotification
    {
        public DateTime firstTime;
        public int intervalSeconds, id;
        public string title, text;
    }

    public class Manager
    {
        public static Manager Instance { get; } = new Manager();
        public readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

        public bool Initialize(bool handleReceivedNotifications, int startId, bool incrementalId) => true;

        /// <summary>
        /// This only records and prints the notification, dropping userData and profile, whereas
        /// the real manager hands it to the device to show.
        /// </summary>
        public void ScheduleNotificationRepeating(DateTime firstTime, int intervalSeconds, string title, string text, int id,
            IDictionary<string, string> userData, string profile)
        {
            scheduled.Add(new ScheduledNotification { firstTime = firstTime, intervalSeconds = intervalSeconds, title = title, text = text, id = id });
            Console.WriteLine($"Notification {id}: \"{title}\" at {firstTime:u}, every {intervalSeconds} s");
        }
    }
}
