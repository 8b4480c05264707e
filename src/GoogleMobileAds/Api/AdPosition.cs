namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of an ad at the top and bottom edge of the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Ad positioned at top of screen in center.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Ad positioned at bottom of screen in center.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Ad positioned at top of screen at left corner.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Ad positioned at top of screen at right corner.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Ad positioned at bottom of screen at left corner.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Ad positioned at bottom of screen at right corner.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Ad centered on the screen.
        /// </summary>
        Center = 6,
    }
}
