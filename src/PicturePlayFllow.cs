/*
 * Keeps this object at a fixed horizontal distance and turns it with the head's yaw. The distance
 * and height are taken from positions at Start.
 */
using UnityEngine;
public class PicturePlayFllow : MonoBehaviour {
    [SerializeField]
    private Transform _alroliaVRHead;

    private Vector3 _targetDefaultPosition;
    private Vector3 _targetPositionChange = new Vector3();

    private float _xDistance;
    private Vector3 _verticalPoint;


    // Use this for initialization
    void Start()
    {
        if (_alroliaVRHead == null)
        {
            _alroliaVRHead = HeadRaycast.Instance.m_AlroliaHead.transform;
        }


        _verticalPoint = new Vector3(_alroliaVRHead.position.x, transform.position.y, _alroliaVRHead.position.z);
        // This is distance in the horizontal plane only, because the head point is first moved to
        // the object's height.
        _xDistance = Vector3.Distance(_verticalPoint, transform.position);
        _targetDefaultPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {

        Vector3 m_AlroliaVRHeadeulerAngles = _alroliaVRHead.eulerAngles;

        // Yaw in degrees becomes radians. With distance 2, yaw 90 gives x 2 and z about 0, and yaw
        // 0 gives x 0 and z 2. These values are the position itself, centred on the world origin
        // in x and z.
        float offsetZ = _xDistance * Mathf.Cos(m_AlroliaVRHeadeulerAngles.y / 180 * Mathf.PI);
        float offsetX = _xDistance * Mathf.Sin(m_AlroliaVRHeadeulerAngles.y / 180 * Mathf.PI);


        _targetPositionChange.x = offsetX;
        _targetPositionChange.y = _targetDefaultPosition.y;
        _targetPositionChange.z = offsetZ;

        // Lerp clamps its factor to 1, and Time.time passes 1 after the first second, so from then
        // on the object moves straight to the target.
        transform.position = Vector3.Lerp(transform.position, _targetPositionChange, Time.time);

        // Only the head's yaw (y) is copied, keeping the object upright.
        m_AlroliaVRHeadeulerAngles.x = 0;
        m_AlroliaVRHeadeulerAngles.z = 0;
        transform.localRotation = Quaternion.Euler(m_AlroliaVRHeadeulerAngles);
    }
}
