// Stand-in for the ad service (UnityEngine.Advertisements): an ad is always ready, and showing it
// only says so on the console, then reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show(ShowOptions options)
        {
            Console.WriteLine("ad: a rewarded video was shown");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
