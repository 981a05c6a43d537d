// Stand-in for Google Analytics: prints each hit when logToConsole is set; sends nothing.
using System;

public static class GoogleAnalytics
{
    public static bool autoHandleExceptionLogging, gatherSystemInformation, logToConsole;

    public static void Initialize(string id, string app, string version, string clientId) { Console.WriteLine("[analytics] init " + id + " " + app + " " + version); }

    public static void LogEvent(string category, string action, string label, long value)
    {
        Hit("event", category, action, label, value == 0 ? null : value.ToString());
    }

    public static void LogScreenView(string screen) { Hit("screen", screen); }

    public static void LogTiming(string category, string variable, string label, long ms)
    {
        Hit("timing", category, variable, label, ms + " ms");
    }

    /// <summary>
    /// Hits are only printed, and only when logToConsole is set; nothing is sent, as the real
    /// service would.
    /// </summary>
    static void Hit(string type, params string[] parts)
    {
        if (logToConsole)
            Console.WriteLine("[analytics] " + type + " " + string.Join(" / ", Array.FindAll(parts, p => !string.IsNullOrEmpty(p))));
    }
}
