// Stands in for the device's Java class com.storm.smart.play.call.PlayerWithoutSurfaceFactory:
// makes the video player that draws into a surface the program hands it.
namespace Android
{
    public static class PlayerWithoutSurfaceFactory
    {
        /// <summary>
        /// A new player with the decoder kind: 1 and 3 decode in hardware, 2 in software.
        /// </summary>
        public static SurfacelessPlayer createPlayer(object activity, int decoderKind, bool leftEye)
        {
            return new SurfacelessPlayer(decoderKind);
        }
    }
}
