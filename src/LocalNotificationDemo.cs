/*
 * Copies UI input text into a LocalNotificationActivity. The notification it schedules on the next
 * pause then uses the entered title, message, delay and repeat interval, and SetRepeat sets
 * whether it repeats.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;

public class LocalNotificationDemo : MonoBehaviour
{		
	public InputField titleInput;
	public InputField messageInput;
	public InputField delayDayInput;
	public InputField delayHourInput;
	public InputField delayMinuteInput;
	public InputField delaySecendInput;
	public InputField repeatDayInput;
	public InputField repeatHourInput;
	public InputField repeatMinuteInput;
	public InputField repeatSecondInput;
	public LocalNotificationActivity localNotification;

	public void SetValue()
	{
		localNotification.notificationTitle = titleInput.text;
		localNotification.notificationMessage = messageInput.text;
		// Convert.ToInt32 throws FormatException on empty or non-numeric text. Fields assigned
		// before the failing one keep their new values.
		localNotification.day = Convert.ToInt32(delayDayInput.text);
		localNotification.hour = Convert.ToInt32(delayHourInput.text);
		localNotification.minute = Convert.ToInt32(delayMinuteInput.text);
		localNotification.second = Convert.ToInt32(delaySecendInput.text);
		localNotification.repeatDay = Convert.ToInt32(repeatDayInput.text);
		localNotification.repeatHour = Convert.ToInt32(repeatHourInput.text);
		localNotification.repeatMinute = Convert.ToInt32(repeatMinuteInput.text);
		localNotification.repeatSecond = Convert.ToInt32(repeatSecondInput.text);
	}

	public void SetRepeat(bool isRepeat)
	{
		localNotification.isReapet = isRepeat;
	}
}
