namespace DorvaRo
{
    /// <summary>
    /// A movie's or series' detail document. dataEx is not part of the document: the requester's
    /// play parameters, attached when the reply arrives.
    /// </summary>
    public class DetailMoviePageVO
    {
        public VideoViewparam dataEx;
    }
}
