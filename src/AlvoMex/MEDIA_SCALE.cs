namespace AlvoMex
{
    /// <summary>
    /// Which side of the screen a video is fitted to: X_TO_Y keeps the width and derives the
    /// height, Y_TO_X keeps the height and derives the width.
    /// </summary>
    public enum MEDIA_SCALE
    {
        SCALE_X_TO_Y,
        SCALE_Y_TO_X,
    }
}
