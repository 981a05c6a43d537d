// Stand-in for the OneSignal push SDK: registers nothing, prints the call.
using System;

public static class OneSignal
{
    public static void Init(string appId, string project) { Console.WriteLine("[push] OneSignal init " + appId + " project " + project); }
}
