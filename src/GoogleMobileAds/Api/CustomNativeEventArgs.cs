using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed when a CustomNativeTemplateAd is recieved.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// The received ad; handlers read it from these args.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
