using System;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// The panorama player's screen patterns. Each entry is a button named "3DTYPE_MODEL" (e.g.
    /// "Video2D_Mode_Sphere180"); SetPattern marks the entry of the playing pattern, and a click
    /// asks the player to rebuild its screen for the entry's pattern.
    /// </summary>
    public class PattrenComponent : MonoBehaviour
    {
        void Start()
        {
            foreach (BFButton entry in GetComponentsInChildren<BFButton>(true))
            {
                int[] pattern = Pattern(entry);
                entry.onClick = () => App.Notifier.SendNotification("PanoramaVideoPlayCreateSphere", pattern[0], pattern[1]);
            }
        }

        public void SetPattern(Video3DType video3DType, VideoModelType videoModelType)
        {
            foreach (BFButton entry in GetComponentsInChildren<BFButton>(true))
            {
                int[] pattern = Pattern(entry);
                if (pattern[0] == (int)video3DType && pattern[1] == (int)videoModelType)
                {
                    entry.SetSelectable();
                }
                else
                {
                    entry.SetNormal();
                }
            }
        }

        /// <summary>
        /// The 3D type and the model an entry's name gives, as numbers.
        /// </summary>
        private static int[] Pattern(BFButton entry)
        {
            string[] names = entry.name.Split(new char[] { '_' }, 2);
            return new int[] { (int)Enum.Parse(typeof(Video3DType), names[0]), (int)Enum.Parse(typeof(VideoModelType), names[1]) };
        }
    }
}
