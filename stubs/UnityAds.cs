// Stand-in for the Unity Ads SDK: no ad is shown. After Initialize a video is ready;
// showing one reports `result` (Finished unless the host sets it) to the callback.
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
        // Host-only: whether a video is ready, and how the next one ends.
        public static bool ready;
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId) => ready = true;
        public static bool IsReady(string placementId) => ready;
        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("UnityAds: " + placementId + (ready ? " shown: " + result : " not ready"));
            if (ready) options?.resultCallback?.Invoke(result);
        }
    }
}
