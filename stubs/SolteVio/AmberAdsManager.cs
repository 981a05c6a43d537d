// Stand-in for the SolteVio ad SDK: shows no ad, prints each call.
using System;

namespace SolteVio
{
    public class AmberSingleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }

    public class AmberAdsManager : AmberSingleton<AmberAdsManager>
    {
        public void ShowBanner() { Console.WriteLine("[ads] ShowBanner"); }
        public void HideBanner() { Console.WriteLine("[ads] HideBanner"); }
        public void Action(string name) { Console.WriteLine("[ads] Action " + name); }
    }
}
