using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the hotspot label near the view and keeps it upright against head roll.
/// </summary>
public class SetHotSpotShowText : MonoBehaviour
{
    Transform m_MainCamera;
    public GameObject m_ShowText;
    HotSpotSetting m_HS;

    GameObject go;

    Vector3 tp;

    void Start()
    {
        m_MainCamera = HeadRaycast.Instance.m_AlroliaHead.transform;

        if (m_MainCamera != null)
        {
            transform.SetParent(m_MainCamera, false);
        }

        // The start position is the fixed offset that FlipScreen rotates each frame.
        tp = transform.localPosition;
    }

    void Update()
    {
        go = HeadRaycast.Instance.curHitObj;

        if (HeadRaycast.Instance.curHitObj != null)
        {
            if (HeadRaycast.Instance.curHitObj.CompareTag("HotSpot"))
            {
                SetHotSpot(true);
            }
            else
            {
                SetHotSpot(false);
            }
        }
        else
        {
            SetHotSpot(false);
        }

        if (HeadRaycast.Instance.m_AlroliaHead == null)
        {
            return;
        }
        FlipScreen(HeadRaycast.Instance.m_AlroliaVRHead, this.transform, tp);
    }


    public void FlipScreen(AlroliaVRHead mMvr, Transform mTargert, Vector3 TargetP)
    {
        // The offset (0, y, z) is rotated by the head roll: at 90 degrees it becomes (y, 0, z).
        float mAngle = mMvr.transform.localEulerAngles.z;
        mTargert.localEulerAngles = new Vector3(0, 0, -mAngle);

        mTargert.localPosition = new Vector3(Mathf.Sin(mAngle * Mathf.Deg2Rad) * TargetP.y, Mathf.Cos(mAngle * Mathf.Deg2Rad) * TargetP.y, TargetP.z);
    }

    public void DeleteItSelf()
    {
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// The hover branch expects HotSpotSetting on the hit object; leaving it resets the hotspot
    /// hovered before.
    /// </summary>
    void SetHotSpot(bool _isHover)
    {
        if (_isHover)
        {
            m_HS = go.GetComponent<HotSpotSetting>();
            m_HS.SetHotSpotTexture(m_HS.m_HotSpotHover);
            m_HS.SharderSetting(false);

            m_ShowText.SetActive(true);
            m_ShowText.GetComponentInChildren<Text>().text = m_HS.m_ShowText;
        }
        else
        {
            m_ShowText.SetActive(false);

            if (m_HS != null)
            {
                m_HS.SetHotSpotTexture(m_HS.m_HotSpotNormal);
                m_HS.SharderSetting(true);
                m_HS = null;
            }
        }
    }
}
