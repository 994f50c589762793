// Stand-in for the ad service (UnityEngine.Advertisements): an ad is always ready, and showing it
// only says so on the console.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => Console.WriteLine("ad: a rewarded video was shown");
    }
}
