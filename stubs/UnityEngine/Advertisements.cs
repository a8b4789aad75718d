// Stand-in for Unity Ads: there is no ad network here, so an ad that is shown fails.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// There is no ad network here: an ad fails. Only a test's own call may set the result to Finished;
    /// it holds for one ad.
    /// </summary>
    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Failed;

        public static void Show(ShowOptions options)
        {
            var shown = result;
            result = ShowResult.Failed;
            Debug.Log("ad: " + shown);
            options.resultCallback(shown);
        }
    }
}
