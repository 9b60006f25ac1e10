namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Carries the error message of an ad that failed to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // AdFailedToLoadEventArgs constructor.
        public AdFailedToLoadEventArgs() : base()
        {
        }

        // Gets or sets the Message.
        public string Message { get; set; }
    }
}
