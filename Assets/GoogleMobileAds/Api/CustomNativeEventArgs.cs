namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Defines the Custom native event argument class.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the native ad.
        /// </summary>
        /// <value>The native ad.</value>
        public CustomNativeTemplateAd nativeAd
        {
            // Auto-property. It is null until an ad is assigned.
            get;
            set;
        }
    }
}
