/*
 * Keeps one persistent instance that schedules an Android local notification when the app is
 * paused. It cancels all pending notifications on startup and on resume. Delay and repeat interval
 * are built from the day/hour/minute/second fields, which LocalNotificationDemo can overwrite, and
 * SetNotification(true) suppresses scheduling.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

public class LocalNotificationActivity : MonoBehaviour
{
	private static LocalNotificationActivity _Instance = null;
	public string notificationTitle = "Steam 春季大拍賣";
	public string notificationMessage = "每款鉅作遊戲一折起";
	public bool isReapet;
	public int repeatDay;
	public int repeatHour;
	public int repeatMinute;
	public int repeatSecond;

	public int day;
	public int hour;
	public int minute;
	public int second;
	private bool stopNotification;

	public void SetNotification(bool stopNotification)
	{
		this.stopNotification = stopNotification;
	}

	public static void NotificationMessage(string title, string message, TimeSpan delay, bool isRepeat = false, TimeSpan repeatInterval = default(TimeSpan))
	{
		var newDate = DateTime.Now + delay;
		NotificationMessage(title, message, newDate, isRepeat, repeatInterval);
	}

	public static void NotificationMessage(string title, string message, DateTime newDate, bool isRepeat, TimeSpan repeatInterval)
	{
		// A delay of zero or less schedules nothing, since the target time is not later than now.
		if (newDate > DateTime.Now)
		{
			NotificationManager.SendWithAppIcon(newDate - DateTime.Now, title, message, Color.black,
										NotificationIcon.Event, isRepeat, repeatInterval);
		}
	}

	void Awake()
	{

		// Every instance cancels pending notifications here, even a duplicate that then destroys
		// itself.
		CleanNotification();

		if (_Instance == null)
		{
			DontDestroyOnLoad(this);
			_Instance = this;
		}
		else
		{
			// Only the duplicate component is destroyed, not its GameObject.
			Destroy(this);
		}

	}

	void OnApplicationPause(bool paused)
	{
		if (paused && !stopNotification)
		{
			Debug.Log("-> Start Local Notification !");
			NotificationMessage(notificationTitle, notificationMessage, new TimeSpan(day, hour, minute, second), isReapet, new TimeSpan(repeatDay, repeatHour, repeatMinute, repeatSecond));
		}
		else
		{
			CleanNotification();
		}
	}

	void CleanNotification()
	{
		NotificationManager.CancelAll();
	}
}
