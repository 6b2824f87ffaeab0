using UnityEngine;

namespace GameJamEngine
{
    /// <summary>
    /// The game's own entry to Unity's log.
    /// </summary>
    public static class GameDebuger
    {
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }

        public static void Assert(bool condition, string message)
        {
            Debug.Assert(condition, message);
        }
    }
}
