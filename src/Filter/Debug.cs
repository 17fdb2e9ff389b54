namespace Filter
{
    /// <summary>
    /// The Debug that ICharacter logs through; it hands the messages to UnityEngine's.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
