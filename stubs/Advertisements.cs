// Stand-in for Unity Ads: a video "shows" by printing, then reports Finished, or the result that the
// setting ADS_RESULT names (Skipped or Failed).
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
        public static bool isSupported = true;
        public static bool isInitialized;

        public static void Initialize(string appId, bool testMode) => isInitialized = true;

        public static bool IsReady(string zoneId = null) => isInitialized;

        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            var result = Enum.TryParse(Environment.GetEnvironmentVariable("ADS_RESULT"), out ShowResult r) ? r : ShowResult.Finished;
            Console.WriteLine("video ad shown: " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
