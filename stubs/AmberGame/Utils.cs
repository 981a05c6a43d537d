// Stand-in for the phone's package manager: installed packages come from INSTALLED_PACKAGES (comma-separated).
using System;

namespace AmberGame
{
    public static class Utils
    {
        public static bool Installed(string package)
        {
            string list = Environment.GetEnvironmentVariable("INSTALLED_PACKAGES") ?? "";
            return Array.Exists(list.Split(','), p => p.Trim() == package);
        }

        public static void Lauch(string package) { Console.WriteLine("[phone] launch " + package); }

        public static void OpenMarket(string package) { Console.WriteLine("[phone] open store page market://details?id=" + package); }
    }
}
