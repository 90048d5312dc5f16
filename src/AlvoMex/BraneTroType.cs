namespace AlvoMex
{
    /// <summary>
    /// The decoders a video can be played with. History records keep the number, and 0 there
    /// means none was saved, so every member is above 0.
    /// </summary>
    public enum BraneTroType
    {
        CPU_PLAYER = 1, //软解
        GPU_PLAYER = 2, //硬解
        GPU_PLUS_PLAYER = 3, //硬解加强
    }
}
