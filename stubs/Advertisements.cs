// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, is shown and reports
// that it was watched to the end.
using System;

namespace UnityEngine.Advertisements {

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions {
    public Action<ShowResult> resultCallback;
}

public static class Advertisement {
    public static bool IsReady(string zoneId) => true;

    public static void Show(string zoneId, ShowOptions options) {
        Debug.Log("Ad shown");
        options.resultCallback?.Invoke(ShowResult.Finished);
    }
}
}
