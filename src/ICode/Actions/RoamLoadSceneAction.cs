/*
 * State action run on entering its state: when the head ray is on a HotSpot-tagged object, it
 * passes that hotspot's stored next-scene id from HotSpotSetting to RoamingStart.Instance.Loading.
 */
using ICode;
using UnityEngine;

namespace ICode.Actions
{
    [Category(Category.AlroLia)]
    [Tooltip("加载资源，设置资源")]
    [System.Serializable]
    public class RoamLoadSceneAction : StateAction
    {
        public override void OnEnter()
        {
            base.OnEnter();

            if (HeadRaycast.Instance.curHitObj != null && HeadRaycast.Instance.curHitObj.CompareTag("HotSpot"))
            {
                RoamingStart.Instance.Loading(HeadRaycast.Instance.curHitObj.GetComponent<HotSpotSetting>().m_NextSenceId);
            }
        }
    }
}
