/*
 * Shows a hotspot's text while the head ray rests on a HotSpot-tagged object and switches that
 * hotspot to its hover look. When gaze leaves, the hotspot gets its normal look back. The text is
 * parented to the head in Start, and every frame it is turned against the head's roll so that it
 * stays level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetHotSpotShowText : MonoBehaviour
{
    Transform m_MainCamera;
    public GameObject m_ShowText;
    HotSpotSetting m_HS;

    GameObject m_HitObject;

    Vector3 m_StartPosition;

    void Start()
    {
        m_MainCamera = HeadRaycast.Instance.m_AlroliaHead.transform;

        if (m_MainCamera != null)
        {
            transform.SetParent(m_MainCamera, false);
        }

        // The starting local position is the offset that FlipScreen rotates every frame.
        m_StartPosition = transform.localPosition;
    }

    void Update()
    {
        m_HitObject = HeadRaycast.Instance.curHitObj;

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
        FlipScreen(HeadRaycast.Instance.m_AlroliaVRHead, this.transform, m_StartPosition);
    }


    public void FlipScreen(AlroliaVRHead head, Transform target, Vector3 offset)
    {
        // The text is rotated by the negative roll and moved on a circle of radius offset.y around
        // the head's local origin. With offset.y 0.5 and roll 90 it sits at x 0.5, y about 0.
        // offset.x is not used.
        float angle = head.transform.localEulerAngles.z;
        target.localEulerAngles = new Vector3(0, 0, -angle);

        target.localPosition = new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad) * offset.y, Mathf.Cos(angle * Mathf.Deg2Rad) * offset.y, offset.z);
    }

    public void DeleteItSelf()
    {
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// The hover branch expects HotSpotSetting on the hit object; leaving it resets the hotspot
    /// hovered before.
    /// </summary>
    void SetHotSpot(bool isHover)
    {
        if (isHover)
        {
            m_HS = m_HitObject.GetComponent<HotSpotSetting>();
            m_HS.SetHotSpotTexture(m_HS.m_HotSpotHover);
            m_HS.SharderSetting(false);

            m_ShowText.SetActive(true);
            m_ShowText.GetComponentInChildren<Text>().text = m_HS.m_ShowText;
        }
        else
        {
            m_ShowText.SetActive(false);

            // m_HS is cleared after the reset, so later frames without a hotspot do nothing more.
            if (m_HS != null)
            {
                m_HS.SetHotSpotTexture(m_HS.m_HotSpotNormal);
                m_HS.SharderSetting(true);
                m_HS = null;
            }
        }
    }
}
