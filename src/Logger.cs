using UnityEngine;

// The game's log, written to Unity's console.
public static class Logger {
    public static void Log(string message) {
        Debug.Log(message);
    }

    public static void Error(string message) {
        Debug.LogError(message);
    }
}
