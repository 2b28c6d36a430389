// Stand-in for the analytics service: logs each event as a line.
using UnityEngine;

public static class Analytics
{
    public static void LogScreen(string screen) => Debug.Log("Analytics: screen " + screen);
    public static void LogLevelStart(int level) => Debug.Log("Analytics: level start " + level);
    public static void LogLevelFail(int level) => Debug.Log("Analytics: level fail " + level);
    public static void LogLevelComplete(int level) => Debug.Log("Analytics: level complete " + level);
    public static void LogEvent(string category, string action, float value) => Debug.Log("Analytics: " + category + " " + action + " " + value);
}
