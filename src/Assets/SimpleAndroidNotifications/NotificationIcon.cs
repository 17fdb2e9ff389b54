/*
 * Declares seven notification icon choices, Bell through Steam, with implicit values 0 to 6.
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star,
        Steam
    }
}
