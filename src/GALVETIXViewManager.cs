/*
 * Connects the scene's reset button so it recentres the sensor and sends ResetGyro, and locks or
 * unlocks the view by reparenting both eye cameras. Locking moves the cameras under the head's
 * parent, so head rotation stops carrying them, and turns time warp off. Unlocking puts them back
 * under the head and turns time warp on. A call is ignored when the view is already in the
 * requested state.
 */
using UnityEngine;
using System;
using SimpleJSON;
using DorvaRo;

public class GALVETIXViewManager : MonoBehaviour
{
    bool _isLock;


    private BFButton _resetButton;

    /// <summary>
    /// Objects that GALVETIXInputManager deactivates while saving power.
    /// </summary>
    public GameObject[] _hideObjects;
    #region
	/// <summary>
	/// 用户是否打开了摇杆开关
	/// </summary>
	public bool IsPopViewJoystick {get;set;}
	/// <summary>
	/// 用户是否打开了固件升级
	/// </summary>
	public bool IsPopViewFireware {get;set;}
	
	void Start () {
		// Finds ResetBtn by exact name under the object tagged MainCamera, so both must exist when
		// Start runs.
		_resetButton = Horizon.Util.GetObjectExactMatch(GameObject.FindGameObjectWithTag("MainCamera"), "ResetBtn").GetComponent<BFButton>();
        _resetButton.onClick = () => 
        {
            AlroliaSDK.Unity_ResetSensorOrientation();
            App.Notifier.SendNotification("ResetGyro");
        };
	}
	#endregion
    #region 是否锁定视图操作

    public bool IsLock { get { return _isLock; } }

    public static GALVETIXViewManager Instance
    {
		get 
        {
			if (null == _instance) 
            {
				_instance = GameObject.FindObjectOfType<GALVETIXViewManager>();
			}
			
			return _instance;
		}
	}
    private static Action _callback;
    public void LockView()
    {


        if (_isLock)
        {
            return;
        }
        Reset(BFMJVRHeadManager.Instance.BFMJVRHead.transform.parent);
        _isLock = true;
        AlroliaSDK.Unity_SetEnableTimeWarp(false);
    }

    public void UnlockView()
    {
        if (!_isLock)
        {
            return;
        }
        Reset(BFMJVRHeadManager.Instance.BFMJVRHead.transform);
        _isLock = false;
        AlroliaSDK.Unity_SetEnableTimeWarp(true);
    }

    /// <summary>
    /// Tracking is turned off while the head is zeroed and the cameras are reparented, and is
    /// turned back on afterwards.
    /// </summary>
    void Reset(Transform eyeParent)
    {
        BFMJVRHeadManager.Instance.BFMJVRHead.trackRotation = false;
        BFMJVRHeadManager.Instance.BFMJVRHead.transform.localRotation = Quaternion.Euler(Vector3.zero);
        BFMJVRHeadManager.Instance.LeftCamera.transform.parent = eyeParent;
        BFMJVRHeadManager.Instance.RightCamera.transform.parent = eyeParent;
        BFMJVRHeadManager.Instance.BFMJVRHead.trackRotation = true;
    }
    #endregion

    #region 辅助字断
    static GALVETIXViewManager _instance;
    #endregion
}
