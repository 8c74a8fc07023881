// Stand-in for the ad network (Unity Ads, UnityEngine.Advertisements): no network and no ad.
// A loaded placement is ready; showing a ready one plays it through at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static readonly HashSet<string> ready = new HashSet<string>();
        public static void Load(string placementId) => ready.Add(placementId);
        public static bool IsReady(string placementId) => ready.Contains(placementId);
        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            ShowResult result = ready.Remove(placementId) ? ShowResult.Finished : ShowResult.Failed;
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
