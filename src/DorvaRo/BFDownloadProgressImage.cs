using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// The filled bar of a download in the local lists. Its fillAmount is the progress, 0 to 1.
    /// </summary>
    public class BFDownloadProgressImage : Image
    {
    }
}
