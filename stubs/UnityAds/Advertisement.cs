// Stand-in for Unity Ads (UnityEngine.Advertisements): a plain stand-in with no ad server. Once
// initialised it is ready unless NoFill is set; a shown video prints one line and finishes at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>For tests: the network has no ad to give.</summary>
        public static bool NoFill;
        static bool initialized;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized && !NoFill;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ads] Unity Ads shows " + placementId);
            options.resultCallback?.Invoke(IsReady() ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
