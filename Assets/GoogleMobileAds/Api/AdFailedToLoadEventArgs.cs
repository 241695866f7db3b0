namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Defines the ad failed to load event argument class.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string Message
        {
            // Auto-property. It is null until a message is assigned.
            get;
            set;
        }
    }
}
