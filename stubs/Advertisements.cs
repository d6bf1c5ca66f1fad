// Stand-in for the engine's ads package: there is no ad network here. An ad is ready only once the
// host has set, in next, the result that the viewer's next ad ends with; Show hands it on and clears it.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult? next;

        public static bool IsReady(string placementId) => next != null;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = next.Value;
            next = null;
            options.resultCallback(result);
        }
    }
}
