// Stand-in for the Heyzap ads SDK: no network and no real ads. After Start, Fetch makes one ad of
// that kind available; Show prints which ad showed and uses it up.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        internal static bool started;

        public static void Start(string publisher_id, int options)
        {
            started = true;
            Console.WriteLine("[ads] started");
        }
    }

    /// <summary>
    /// One kind of full-screen ad: at most one is loaded at a time.
    /// </summary>
    internal class AdSlot
    {
        string kind_;
        bool available_;
        internal HZIncentivizedAd.AdDisplayListener listener;

        internal AdSlot(string kind)
        {
            kind_ = kind;
        }

        internal void fetch()
        {
            available_ = available_ || HeyzapAds.started;
        }

        internal bool isAvailable()
        {
            return available_;
        }

        /// <summary>
        /// Tells the listener "show" and then "hide" (the ad was closed), or "failed" when none is
        /// loaded.
        /// </summary>
        internal void show()
        {
            if (!available_)
            {
                tell("failed");
                return;
            }
            available_ = false;
            Console.WriteLine("[ads] " + kind_ + " ad showed");
            tell("show");
            tell("hide");
        }

        void tell(string state)
        {
            if (null != listener)
                listener(state, "");
        }
    }

    public static class HZInterstitialAd
    {
        static AdSlot slot_ = new AdSlot("interstitial");

        public static void Fetch() { slot_.fetch(); }
        public static bool IsAvailable() { return slot_.isAvailable(); }
        public static void Show() { slot_.show(); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdSlot slot_ = new AdSlot("rewarded");

        public static void Fetch() { slot_.fetch(); }
        public static bool IsAvailable() { return slot_.isAvailable(); }
        public static void Show() { slot_.show(); }

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            slot_.listener = listener;
        }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Console.WriteLine("[ads] banner shown at the " + options.Position);
        }

        public static void Hide()
        {
            Console.WriteLine("[ads] banner hidden");
        }
    }
}
