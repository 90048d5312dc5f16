using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// The panorama player's brightness: SetBrightness keeps the brightness before playback, for
    /// the player to restore, and applies the playback brightness. Each button of levels sets the
    /// playback brightness to its percent.
    /// </summary>
    public class LightComponent : MonoBehaviour
    {
        public BFButton[] levels;
        public int[] percents;

        void Start()
        {
            for (int i = 0; i < levels.Length; i++)
            {
                int percent = percents[i];
                levels[i].onClick = () => Singleton<SettingDataController>.Instance.SetPlayBrightness(percent);
            }
        }

        public void SetBrightness()
        {
            SettingDataController settings = Singleton<SettingDataController>.Instance;
            settings.CurrentBrightness = settings.GetBrightness();
            settings.SetBrightness(settings.GetPlayBrightness());
        }
    }
}
