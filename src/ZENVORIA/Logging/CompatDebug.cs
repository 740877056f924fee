namespace ZENVORIA.Logging
{
    /// <summary>
    /// Writes straight to the engine's log, like UnityEngine.Debug, but only while logging is on
    /// (Logger.IsLogging).
    /// </summary>
    public static class CompatDebug
    {
        public static void Log(object message)
        {
            if (Logger.IsLogging)
            {
                UnityEngine.Debug.Log(message);
            }
        }

        public static void LogWarning(object message)
        {
            if (Logger.IsLogging)
            {
                UnityEngine.Debug.LogWarning(message);
            }
        }

        public static void LogError(object message)
        {
            if (Logger.IsLogging)
            {
                UnityEngine.Debug.LogError(message);
            }
        }
    }
}
