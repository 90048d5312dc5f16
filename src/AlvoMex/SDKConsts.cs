namespace AlvoMex
{
    /// <summary>
    /// Numbers the device's player reports through its info callback.
    /// </summary>
    public static class SDKConsts
    {
        /// <summary>
        /// Buffering messages. The plain ones are the Android player's own numbers; the HTTP ones
        /// come from a network stream.
        /// </summary>
        public enum PlayerMessage
        {
            MEDIA_INFO_BUFFERING_START = 701,
            MEDIA_INFO_BUFFERING_END = 702,
            MEDIA_INFO_HTTP_BUFFERING_START = 10701,
            MEDIA_INFO_HTTP_BUFFERING_END = 10702,
        }
    }
}
