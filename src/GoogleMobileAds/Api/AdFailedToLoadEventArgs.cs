using System;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api.Mediation;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed in the OnAdFailedToLoad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the failure description given when an ad fails to load.
        /// </summary>
        public string Message { get; set; }
    }
}
