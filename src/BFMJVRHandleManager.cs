/*
 * Turns the VR main camera with a gamepad stick and keeps it within a band around the head's
 * rotation. Start looks up the head, its cursor dot, the input view and an InputCanvas under the
 * VR head. Each frame while GALVETIXInputManager.Instance.OnlyGameHandle is true, Update has
 * ResetDir turn the stick axes into rot, an offset from startRot, and applies rot to the camera
 * when init is set. It then calls ProcessBorder, which clamps pitch and yaw to within rotOffset of
 * the head and copies the result back into startRot, so the next stick offset builds on the
 * clamped rotation. ResetFov switches between the joystick layout, which also sets rotOffset, and
 * the head layout.
 */
using UnityEngine;

public class BFMJVRHandleManager : MonoBehaviour {

    private static BFMJVRHandleManager _instance;

    /// <summary>
    /// Returns the cached component, searching the scene with FindObjectOfType only while the cache
    /// is null; with no such component in the scene it returns null.
    /// </summary>
    public static BFMJVRHandleManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BFMJVRHandleManager>();

            }
            return _instance;
        }
    }


    private Transform vrHeadTrans;
    private RectTransform _dotSprite;
    private ResetFollow resetFollow;
    private Transform _head;
    private GameObject inputView;
    private float startTime = 0.0f;
    /// <summary>
    /// Stick turn rate: ResetDir multiplies the normalized stick direction by this and
    /// Time.deltaTime, so it acts as degrees per second.
    /// </summary>
    private float startSpeed = 20f;
    private float accelerateSpeed = 2.5f;
    /// <summary>
    /// Half-width in degrees of the band ProcessBorder allows between camera and head. It stays 0
    /// until ResetFov(true), so until then any pitch or yaw difference is clamped away and the
    /// camera follows the head exactly.
    /// </summary>
    private float rotOffset = 0f;
    /// <summary>
    /// Base rotation the stick offset is added to; ProcessBorder overwrites it with the clamped
    /// camera angles on every call.
    /// </summary>
    private Vector3 startRot = Vector3.zero;
    private Vector3 rot = Vector3.zero;
    private Transform inputTrans;
    // Use this for initialization
    void Start () {
        AlroliaVRHead alroliaHead = FindObjectOfType<AlroliaVRHead>();
        vrHeadTrans = alroliaHead.transform;

        GameObject headCtrl = GameObject.Find("HeadCtrl").gameObject;
        _head = headCtrl.transform.Find("head");
        inputView = _head.FindChild("GALVETIXInputView").gameObject;

        _dotSprite = _head.Find("Container/click").gameObject.GetComponent<RectTransform>();

        GameObject resetGyroObject = _head.Find("Container/ResetGyro").gameObject;
        resetFollow = resetGyroObject.GetComponent<ResetFollow>();

        GameObject canvasObject = GameObject.Find("MainCanvas");
        inputTrans = vrHeadTrans.FindChild("InputCanvas");
        inputTrans.gameObject.SetActive(false);

        if (null != resetFollow && null == canvasObject)
        {

        }
    }
	
	/// <summary>
	/// Re-captures startRot from the current camera and sets init, then stores the stick direction.
	/// </summary>
	public void StartMove(int dir)
    {
        InitGameHandleInput();
        this.dir = dir;
    }

    public void EndMove()
    {
        init = false;
    }
		
	public void ResetFov(bool isJoystick)
    {
        if (isJoystick)
        {
            // Worked example: a glasses FOV of 96 gives 96/2 - 8 = 40, so the camera may drift up
            // to 40 degrees from the head in pitch and in yaw.
            rotOffset = AlroliaSDK.Unity_GetGlassesFOV()/2-8;
            InitGameHandleInput();
			_dotSprite.localScale = new Vector3(4f, 4f, 4f);
			// The parent is set before localRotation and localPosition so that those local values
			// are measured against the new parent.
			inputView.transform.SetParent (inputTrans);
			inputTrans.gameObject.SetActive (true);
			inputView.transform.localRotation = Quaternion.identity;
			inputView.transform.localPosition = new Vector3(0f, 0f, 4300f);

        }
        else
        {
			_dotSprite.localScale = new Vector3(2f, 2f, 2f);
			inputView.transform.SetParent (_head);
			inputTrans.gameObject.SetActive (false);
			inputView.transform.localRotation = Quaternion.identity;
			inputView.transform.localPosition = new Vector3(0f, 0f, 5320f);
        }
    }

	/// <summary>
	/// Snapshots the camera rotation as the base for stick offsets and records startTime.
	/// </summary>
	void InitGameHandleInput()
	{
        init = true;
		startRot = BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation.eulerAngles;
		// Roll is folded into yaw and then zeroed, so a camera at (10, 30, 5) becomes the base
		// (10, 25, 0) and rotations rebuilt from it carry no roll.
		startRot.y -= startRot.z;
		startRot.z = 0;
		startTime = Time.time;
	}

	/// <summary>
	/// Distance under constant acceleration: startSpeed*t + 0.5*accelerateSpeed*t². With t = 2 that
	/// is 20*2 + 0.5*2.5*4 = 45.
	/// </summary>
	float GetOffset(float delta)
	{
		return startSpeed * delta + 0.5f * accelerateSpeed * delta * delta;
	}

	void ResetPos(int dir)
	{
		float deltaTime = Time.time - startTime;
		Vector2 tempOffset = Vector2.zero;
		switch (dir)
		{
		case 0:
			tempOffset = Vector2.left * GetOffset(deltaTime);
			break;
		case 1:
			tempOffset = Vector2.right * GetOffset(deltaTime);
			break;
		case 2:
			tempOffset = Vector2.down * GetOffset(deltaTime);
			break;
		case 3:
			tempOffset = Vector2.up * GetOffset(deltaTime);
			break;
		}
		rot = startRot + new Vector3(tempOffset.x, tempOffset.y, 0);
    }

    void ResetDir()
    {
        float horizontal = AlroliaSample.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
        float vertical = AlroliaSample.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");

        // Dead zone: when both axes are under 0.1 in magnitude, init is cleared and Update leaves
        // the camera rotation to ProcessBorder alone.
        if(Mathf.Abs(horizontal)<0.1f && Mathf.Abs(vertical) < 0.1f)
        {
            init = false;
            return;
        }
        init = true;

        // Vertical maps to pitch (x) and horizontal to yaw (y). After normalizing, the speed does
        // not depend on how far the stick is pushed: at 60 frames per second each frame adds about
        // 20/60 ≈ 0.33 degrees.
        Vector2 tempOffset = new Vector2(-vertical, horizontal).normalized * Time.deltaTime * startSpeed;
        
        rot = startRot + new Vector3(tempOffset.x, tempOffset.y, 0);
        
    }

    // Update is called once per frame
    void Update () {

        // A missing VR head, or any input mode other than game-handle-only, leaves the camera
        // untouched.
        if(vrHeadTrans!=null && GALVETIXInputManager.Instance.OnlyGameHandle)
        {
          
            ResetDir();
            
            if (init)
            {
                BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation = Quaternion.Euler(rot);
            }

            ProcessBorder();
        }
    }

    Vector3 oldCamRot = Vector3.zero;
    Vector3 oldHeadRot = Vector3.zero;

    void ProcessBorder()
    {

        #region
        //method 1
        Vector3 camRot = BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation.eulerAngles;
        camRot.y -= camRot.z;
        camRot.z = 0;
        Vector3 vrHeadRot = BFMJVRHeadManager.Instance.BFMJVRHead.transform.rotation.eulerAngles;
        bool change = false;
        // Only pitch and yaw are clamped; the head's roll is not read. Worked example: camera
        // pitch 10, head 60, rotOffset 40 gives an angle of 50 > 40, GetState is true, and the
        // camera is set to 60 - 40 = 20.
        float angle = CalcAngle(camRot.x, vrHeadRot.x);

        if (angle>rotOffset)
        {
            if (GetState(camRot.x, vrHeadRot.x))
            {
                camRot.x = vrHeadRot.x - rotOffset;
            }
            else
            {
                camRot.x = vrHeadRot.x + rotOffset;
            }
            change = true;

        }

        angle = CalcAngle(camRot.y, vrHeadRot.y);
        if (angle > rotOffset)
        {
            if (GetState(camRot.y, vrHeadRot.y))
            {
                camRot.y = vrHeadRot.y - rotOffset;
            }
            else
            {
                camRot.y = vrHeadRot.y + rotOffset;
            }
            change = true;

        }

       

        if (change)
        {
            startRot = camRot;
            startRot.y -= startRot.z;
            startRot.z = 0;
            startTime = Time.time;
        }

        // The rotation is written back on every call, even when nothing was clamped, and startRot
        // always takes the result, so ResetDir's next offset starts from where the camera actually
        // ended up.
        startRot = camRot;
        BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation = Quaternion.Euler(camRot);
        #endregion
    }

    /// <summary>
    /// Shortest angular distance between two angles in 0 to 360, giving 0 to 180. Example: 350 and
    /// 10 give |340| &gt; 180, so 20 is returned.
    /// </summary>
    float CalcAngle(float from, float to)
    {
        float angle = Mathf.Abs(from - to);
        if (angle > 180)
        {
            return Mathf.Abs(angle - 360);
        }
        return angle;
    }

    //判断是变大还是缩小；逆时针缩小 true
    bool GetState(float oldValue, float newValue)
    {
        // Returns true when newValue is ahead of oldValue, counting across the 0/360 wrap: old
        // 350, new 10 gives true; old 10, new 350 gives false; otherwise the plain comparison
        // decides. Angles just under and over 90 or 270 are not treated as wrapping.
        bool state = false;
        if (newValue > oldValue)
        {
            if ((newValue > 270 && newValue < 360) && (oldValue < 90 && oldValue >= 0))
            {
                state = false;
            }
            else
            {
                state = true;
            }
        }
        else
        {
            if ((newValue >= 0 && newValue < 90) && (oldValue > 270 && oldValue < 360))
            {
                state = true;
            }
            else
            {
                state = false;
            }
        }

        return state;
    }

    void MethodTest()
    {
        #region
        //method 2(只适合单方向测试)
        Vector3 camRot = Vector3.zero;

        if (init)
        {
            camRot = Quaternion.Euler(rot).eulerAngles;
            camRot.y -= camRot.z;
            camRot.z = 0;
        }
        else
        {
            camRot = oldCamRot;
        }

        Vector3 vrHeadRot = BFMJVRHeadManager.Instance.BFMJVRHead.transform.rotation.eulerAngles;

        float angle = CalcAngle(camRot.x, vrHeadRot.x);

        int stickState = dir == 1 ? 1 : 0;
        int headState = GetState(oldHeadRot.x, vrHeadRot.x) ? 1 : 0;
        float camTurn = 0f, headTurn = 0f;
        if ((stickState ^ headState) > 0)
        {
            camTurn = CalcAngle(oldCamRot.x, camRot.x);
            headTurn = CalcAngle(oldHeadRot.x, vrHeadRot.x);
            if (camTurn - headTurn > 0)
            {
                if (stickState == 1)
                {
                    if (angle > rotOffset)
                    {
                        camRot.x = vrHeadRot.x + rotOffset;
                    }
                }
                else
                {
                    if (angle > rotOffset)
                    {
                        camRot.x = vrHeadRot.x - rotOffset;
                    }
                }
            }
            else
            {
                if (headState == 1)
                {
                    if (angle > rotOffset)
                    {
                        camRot.x = vrHeadRot.x + rotOffset;
                    }
                }
                else
                {
                    if (angle > rotOffset)
                    {
                        camRot.x = vrHeadRot.x - rotOffset;
                    }
                }
            }
        }
        else
        {
            if (stickState == 1)
            {
                if (angle > rotOffset)
                {
                    camRot.x = vrHeadRot.x + rotOffset;
                }
            }
            else
            {
                if (angle > rotOffset)
                {
                    camRot.x = vrHeadRot.x - rotOffset;
                }
            }
        }


        angle = CalcAngle(camRot.y, vrHeadRot.y);

        stickState = dir == 3 ? 1 : 0;
        headState = GetState(oldHeadRot.y, vrHeadRot.y) ? 1 : 0;

        if ((stickState ^ headState) > 0)
        {
            camTurn = CalcAngle(oldCamRot.y, camRot.y);
            headTurn = CalcAngle(oldHeadRot.y, vrHeadRot.y);
            if (camTurn - headTurn > 0)
            {
                if (stickState == 1)
                {
                    if (angle > rotOffset)
                    {
                        camRot.y = vrHeadRot.y + rotOffset;
                    }
                }
                else
                {
                    if (angle > rotOffset)
                    {
                        camRot.y = vrHeadRot.y - rotOffset;
                    }
                }
            }
            else
            {
                if (headState == 1)
                {
                    if (angle > rotOffset)
                    {
                        camRot.y = vrHeadRot.y + rotOffset;
                    }
                }
                else
                {
                    if (angle > rotOffset)
                    {
                        camRot.y = vrHeadRot.y - rotOffset;
                    }
                }
            }
        }
        else
        {
            if (stickState == 1)
            {
                if (angle > rotOffset)
                {
                    camRot.y = vrHeadRot.y + rotOffset;
                }
            }
            else
            {
                if (angle > rotOffset)
                {
                    camRot.y = vrHeadRot.y - rotOffset;
                }
            }
        }

        Debug.LogWarning("camRot["+ camRot + "]vrHeadRot[" + vrHeadRot + "]angle[" + angle + "]rot["+ rot + "]");
        BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation = Quaternion.Euler(camRot);
        oldCamRot = camRot;
        oldHeadRot = vrHeadRot;

        #endregion
    }

    int dir = -1;
    /// <summary>
    /// Gates whether Update applies rot to the camera. ResetDir sets or clears it every frame in
    /// game-handle mode.
    /// </summary>
    bool init = false;
}
