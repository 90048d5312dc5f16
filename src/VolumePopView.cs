using Services;
using UnityEngine.UI;

/// <summary>
/// The volume button of a player: its bar shows the device's volume.
/// </summary>
public class VolumePopView : BaseView
{
    public Image m_volumeBar;

    public void FreshImage()
    {
        m_volumeBar.fillAmount = PublicService.GetVolumeCurrent() / (float)PublicService.GetVolumeMax();
    }
}
