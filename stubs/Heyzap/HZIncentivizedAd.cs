// Plain stand-in for the Heyzap rewarded-ad service (no ad network here), written for this project from its callers.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        private static bool _fetched;
        private static AdDisplayListener _listener;

        public static void Fetch() { _fetched = true; }

        public static bool IsAvailable() { return _fetched; }

        public static void SetDisplayListener(AdDisplayListener listener) { _listener = listener; }

        // The whole ad is "watched" at once: shown, completed, hidden.
        public static void Show()
        {
            if (!_fetched)
            {
                _listener?.Invoke("failed", null);
                return;
            }
            _listener?.Invoke("show", null);
            _listener?.Invoke("incentivized_result_complete", null);
            _listener?.Invoke("hide", null);
        }
    }
}
