// Stand-in for the StartApp ad SDK: shows no ad, prints each call; no ad takes the back key.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() { Console.WriteLine("[start-up ad] loadAd"); }

        public static bool onBackPressed(string gameObjectName)
        {
            Console.WriteLine("[start-up ad] back pressed on " + gameObjectName + ": no ad");
            return false;
        }
    }
}
