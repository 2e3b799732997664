/*
 * Writes the message to Unity's log through Debug.Log, unchanged.
 */
namespace Log
{
    public static class LogDebug
    {
        public static void Print(string message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
