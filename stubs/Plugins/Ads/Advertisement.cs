// Stands in for the ad service (UnityEngine.Advertisements): prints the banner and the ads it shows;
// an ad shown once the service is initialized is watched to the end (Finished).
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string _gameId)
        {
            isInitialized = true;
            Debug.Log("Ads: initialized " + _gameId);
        }

        public static void Show(string _placementId, ShowOptions _options = null)
        {
            ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Ads: " + _placementId + " " + result);
            if (null != _options && null != _options.resultCallback)
                _options.resultCallback(result);
        }

        public static class Banner
        {
            public static void Show(string _placementId)
            {
                Debug.Log(isInitialized ? "Ads: banner shown" : "Ads: banner failed, not initialized");
            }

            public static void Hide()
            {
                Debug.Log("Ads: banner hidden");
            }
        }
    }
}
