/*
 * Formats the message with string.Format, then logs it as a Unity warning.
 */
namespace Util
{
    public static class Debuger
    {
        public static void LogWarning(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(string.Format(format, args));
        }
    }
}
