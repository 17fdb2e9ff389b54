// Stand-in for the Simple Android Notifications asset's NotificationManager: scheduled notifications are kept in a list and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        // The notifications scheduled and not cancelled since the run started (Delay, Title, Message, SmallIcon, SmallIconColor), with their repeat interval (null: once).
        public static readonly List<(NotificationParams Params, TimeSpan? Repeat)> Scheduled = new List<(NotificationParams, TimeSpan?)>();
        static int s_LastId;

        static NotificationManager()
        {
            Host.OnReset += () => Scheduled.Clear();
        }

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell, bool isRepeat = false, TimeSpan repeatInterval = default(TimeSpan))
        {
            NotificationParams notification = new NotificationParams
            {
                Id = ++s_LastId,
                Delay = delay,
                Title = title,
                Message = message,
                SmallIcon = smallIcon,
                SmallIconColor = smallIconColor
            };
            Scheduled.Add((notification, isRepeat ? repeatInterval : (TimeSpan?)null));
            Debug.Log("[Notifications stand-in] SendWithAppIcon " + notification.Id + " in " + delay + ": " + title + " / " + message + (isRepeat ? " every " + repeatInterval : ""));
            return notification.Id;
        }

        public static void CancelAll()
        {
            Debug.Log("[Notifications stand-in] CancelAll");
            Scheduled.Clear();
        }
    }
}
