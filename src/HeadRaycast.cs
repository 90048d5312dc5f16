using UnityEngine;

/// <summary>
/// The gaze in panorama scenes: each frame it casts the head's forward ray at the hotspots and
/// keeps the one it hits as curHitObj (null when none), the hotspot nearest the middle of the
/// view within hitAngle degrees. It also turns the view to the heading a scene starts with.
/// There is one in the scene; Instance is set on Awake.
/// </summary>
public class HeadRaycast : MonoBehaviour
{
    public static HeadRaycast Instance;

    /// <summary>
    /// The VR head rig. Unset means the one in the scene.
    /// </summary>
    public AlroliaVRHead m_AlroliaVRHead;
    /// <summary>
    /// The object that turns with the head, the rig's camera. Unset means that camera.
    /// </summary>
    public GameObject m_AlroliaHead;
    public GameObject curHitObj;

    public string hitTag = "HotSpot";
    public float hitAngle = 5f;

    void Awake()
    {
        Instance = this;
        FindHead();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Update()
    {
        FindHead();
        curHitObj = CastGaze();
    }

    /// <summary>
    /// Turns the head rig about the vertical axis so that looking straight ahead faces heading
    /// yAngle (degrees). 0 gives the rig back its plain heading.
    /// </summary>
    public void GetMainCameraView(float yAngle)
    {
        FindHead();
        if (m_AlroliaVRHead == null)
        {
            return;
        }
        Transform rig = m_AlroliaVRHead.transform.parent;
        if (rig == null)
        {
            rig = m_AlroliaVRHead.transform;
        }
        rig.localEulerAngles = new Vector3(0, yAngle, 0);
    }

    private void FindHead()
    {
        if (m_AlroliaVRHead == null)
        {
            m_AlroliaVRHead = FindObjectOfType<AlroliaVRHead>();
        }
        if (m_AlroliaHead == null && m_AlroliaVRHead != null)
        {
            Camera camera = m_AlroliaVRHead.getMainCamera();
            m_AlroliaHead = camera != null ? camera.gameObject : m_AlroliaVRHead.gameObject;
        }
    }

    private GameObject CastGaze()
    {
        if (m_AlroliaHead == null)
        {
            return null;
        }
        Transform head = m_AlroliaHead.transform;
        GameObject hit = null;
        float hitBest = hitAngle;
        GameObject[] targets = GameObject.FindGameObjectsWithTag(hitTag);
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i] == null || !targets[i].activeInHierarchy)
            {
                continue;
            }
            Vector3 direction = targets[i].transform.position - head.position;
            if (direction == Vector3.zero)
            {
                continue;
            }
            float angle = Vector3.Angle(head.forward, direction);
            if (angle <= hitBest)
            {
                hit = targets[i];
                hitBest = angle;
            }
        }
        return hit;
    }
}
