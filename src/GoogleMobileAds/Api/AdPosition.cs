namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Possible locations of an AdView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top of screen, horizontally centered.
        /// </summary>
        Top,

        /// <summary>
        /// Bottom of screen, horizontally centered.
        /// </summary>
        Bottom,

        /// <summary>
        /// Top left of screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Top right of screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Bottom left of screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Bottom right of screen.
        /// </summary>
        BottomRight
    };
}
