using UnityEngine;
using DorvaRo;

/// <summary>
/// While the head is pitched within a set range, moves this object around a horizontal circle whose
/// radius is its starting horizontal distance from the head, and turns it with the head's yaw.
/// While following, it hides the "PanoReset" buttons and the center cross. When following stops it
/// shows them again, once. SetEnable will not enable the component while an object named
/// "ConfirmationView" exists.
/// </summary>
public class PanoFollow : MonoBehaviour
{
    /// <summary>
    /// 眼睛位置
    /// </summary>
    private Transform _alroliaVRHead;

    /// <summary>
    /// 模型位置
    /// </summary>
    private Transform _target;

    /// <summary>
    /// 模型初始位置
    /// </summary>
    private Vector3 _targetDefaultPosition;

    /// <summary>
    /// 左右的移动数值
    /// </summary>
    private float _xDistance;

    /// <summary>
    /// 都处于一条水平线上的点
    /// </summary>
    private Vector3 _verticalPoint;

    /// <summary>
    /// 操作界面
    /// </summary>
    private Transform _buttons;


    public void SetEnable(bool isEnabled)
    {
        if (isEnabled)
        {
            // Enabling is skipped while a confirmation dialog is present, but disabling always
            // goes through.
            if (!GameObject.Find("ConfirmationView"))
            {
                enabled = isEnabled;
            }
        }
        else
        {
            enabled = isEnabled;
        }
    }

    void Start()
    {
        // Objects named "AlroliaVrHead" and "PanoReset" must exist when Start runs, or this
        // throws.
        _alroliaVRHead = GameObject.Find("AlroliaVrHead").transform;
        _target = transform;
        _buttons = GameObject.Find("PanoReset").transform;

        // The head's x and z at the object's height, so the radius measured next is purely
        // horizontal.
        _verticalPoint = new Vector3(_alroliaVRHead.position.x, _target.position.y, _alroliaVRHead.position.z);

        _xDistance = Vector3.Distance(_verticalPoint, transform.position);

        _targetDefaultPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    private Vector3 _targetPositionChange = new Vector3();

    void LateUpdate()
    {
        Vector3 headAngles = _alroliaVRHead.eulerAngles;
        // Converts the yaw from degrees to radians. The offset is not added to the head's
        // position, so the circle is centered on the world origin on x and z. Yaw 0 gives (0, y,
        // r), and yaw 90 gives (r, y, 0).
        float z = _xDistance * Mathf.Cos((headAngles.y / 180) * Mathf.PI);
        float x = _xDistance * Mathf.Sin((headAngles.y / 180) * Mathf.PI);

        _targetPositionChange.x = x;
        _targetPositionChange.y = _targetDefaultPosition.y;
        _targetPositionChange.z = z;

        // Pitch and roll are cleared, so the object only turns around the vertical axis.
        headAngles.x = 0;
        headAngles.z = 0;
        // Local pitch reads from 0 to 360. Values between 0 and 30 degrees, exclusive, and values
        // over 200 cover small tilts either way, for example -10 reads as 350, while exactly 0
        // does not count.
        if ((_alroliaVRHead.localEulerAngles.x < 30 && _alroliaVRHead.localEulerAngles.x > 0) || _alroliaVRHead.localEulerAngles.x > 200)
        {
            if (_buttons.gameObject.activeSelf)
            {
                _buttons.gameObject.SetActive(false);
            }

            CenterCross.Instance.SetVisible(false);

            _target.position = _targetPositionChange;
            _target.localRotation = Quaternion.Euler(headAngles);
        }
        else if (!_buttons.gameObject.activeSelf)
        {
            _buttons.gameObject.SetActive(true);

            CenterCross.Instance.SetVisible(true);
        }
    }
}
