/// <summary>
/// Resource types whose download folder the picture and roaming players read. The numbers are
/// the content types of GlobalContentype.
/// </summary>
public enum RoamDownloadType
{
    PanoramicPicture = 2, //全景图片
}
