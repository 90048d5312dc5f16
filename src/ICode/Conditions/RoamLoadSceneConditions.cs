/*
 * Gaze-dwell condition: it becomes true once the head ray has stayed on HotSpot-tagged objects for
 * longer than constHoverTime seconds.
 */
using ICode;
using UnityEngine;

namespace ICode.Conditions
{
    [Category(Category.AlroLia)]
    [Tooltip("跳转场景条件")]
    [System.Serializable]
    public class RoamLoadSceneConditions : Condition
    {
        public float constHoverTime = 2;
        private float varHoverTime = 0;
        private HeadRaycast m_HeadRaycast;

        public override void OnEnter()
        {
            base.OnEnter();
            m_HeadRaycast = HeadRaycast.Instance;
        }

        /// <summary>
        /// OnEnter must run first to fill m_HeadRaycast. Time builds up each frame while the ray is
        /// on a hotspot and resets to zero otherwise. At 60 fps with the default of 2, true comes
        /// after about 121 frames and stays true while gaze holds.
        /// </summary>
        public override bool Validate()
        {
            if (m_HeadRaycast.curHitObj != null)
            {
                if (m_HeadRaycast.curHitObj.tag == "HotSpot")
                {
                    varHoverTime += Time.deltaTime;
                    if (varHoverTime > constHoverTime)
                    {
                        return true;
                    }
                }
                else
                {
                    varHoverTime = 0;
                }
            }
            else
            {
                varHoverTime = 0;
            }
            return false;
        }
    }
}
