/*
 * Finds the VR head rig and its left and right eye cameras on the first access to Instance, and
 * keeps static references to them along with each camera's starting culling mask.
 * CameraCullingMaskNothing blanks both eyes, and CameraCullingMaskDefault puts back the masks
 * captured at that first access, so Instance must run before any mask is changed. On each resume
 * the glasses key is fetched from the platform service. When the key differs from the cached one,
 * the glass info JSON is parsed and its manufacturer, product and glass IDs are stored for
 * IsAlrolia5Glasses to compare.
 */
using UnityEngine;
using DorvaRo;

public class BFMJVRHeadManager : MonoBehaviour
{
    /// <summary>
    /// Shape of one nested object in the glass info JSON; of its fields, only ID is read here.
    /// </summary>
    class JsonGlassesInfo
    {
        public string URL;
        public int ID;
        public string Display;
    }
    /// <summary>
    /// Top-level shape that the JsonFx reader fills from the glass info string; OnGlassKeyChange
    /// reads only the ID of Manufacturer, Product and Glass.
    /// </summary>
    class JsonGlasses
    {
        public string ClassName;
        public string ReleaseDate;
        public JsonGlassesInfo Manufacturer;
        public JsonGlassesInfo Product;
        public JsonGlassesInfo Glass;
    }

    static BFMJVRHeadManager _instance;
    static AlroliaVRHead _alroliaVRHead;
    static Camera _leftCamera, _rightCamera;

    /// <summary>
    /// Plain int copies used by CameraCullingMaskDefault, so a mask set on a camera elsewhere after
    /// capture is not reflected here.
    /// </summary>
    static int _leftCameraCullingMask, _rightCameraCullingMask;

    #region 切换眼镜类型，判断是否为第五代眼镜
    /// <summary>
    /// Last glasses key seen on resume. string.Equals treats two nulls as equal, so a null key from
    /// the service matches the initial null and nothing is parsed.
    /// </summary>
    static string _curGlassKey;
    /// <summary>
    /// These stay 0 until OnGlassKeyChange runs, so IsAlrolia5Glasses returns false before the
    /// first parse.
    /// </summary>
    static int _manufId;
    static int _curGlassId;
    static int _produId;





    #endregion
    /// <summary>
    /// The first access requires a AlroliaVRHead with both eye cameras in the scene. It caches them
    /// and their culling masks before any mask is set to 0.
    /// </summary>
    public static BFMJVRHeadManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _alroliaVRHead = FindObjectOfType<AlroliaVRHead>();
                AlroliaEye[] alroliaEyes = _alroliaVRHead.GetComponentsInChildren<AlroliaEye>();
                foreach (AlroliaEye alroliaEye in alroliaEyes)
                {
                    // Two separate checks rather than else-if; if several eyes name the same side,
                    // the last one found wins.
                    if (alroliaEye.eye == Alrolia.Eye.Left)
                    {
                        _leftCamera = alroliaEye.GetComponent<Camera>();
                        _leftCameraCullingMask = _leftCamera.cullingMask;
                    }
                    if (alroliaEye.eye == Alrolia.Eye.Right)
                    {
                        _rightCamera = alroliaEye.GetComponent<Camera>();
                        _rightCameraCullingMask = _rightCamera.cullingMask;
                    }
                }
                // If no manager is in the scene this stays null, and the next access scans again
                // and re-reads the masks as they are at that moment.
                _instance = FindObjectOfType<BFMJVRHeadManager>();
            }
            return _instance;
        }
    }

    public AlroliaVRHead BFMJVRHead
    {
        get
        {
            return _alroliaVRHead;
        }
    }

    public Camera LeftCamera
    {
        get
        {
            return _leftCamera;
        }
    }

    public Camera RightCamera
    {
        get
        {
            return _rightCamera;
        }
    }

    #region 加载游戏响应第五代控制器
    public void CameraCullingMaskNothing()
    {
        // A mask of 0 selects no layers, so both eyes render nothing; SavePowerPattern in the
        // input manager calls this.
        _leftCamera.cullingMask = 0;
        _rightCamera.cullingMask = 0;
    }
    /// <summary>
    /// 还原
    /// </summary>
    public void CameraCullingMaskDefault()
    {
        _leftCamera.cullingMask = _leftCameraCullingMask;
        _rightCamera.cullingMask = _rightCameraCullingMask;
    }

    /// <summary>
    /// Runs on resume only. The glasses info is re-read only when the key differs from the last one
    /// seen. The key starts null, so the first resume with a key always parses.
    /// </summary>
    void OnApplicationPause(bool status)
    {
        if (!status)
        {
            // The key is written into the SDK's static field before the comparison, so the SDK
            // holds the latest key even when nothing is reparsed.
            Alrolia.SDK.GlassesKey = Services.PublicService.GetGlassesKey();
            if (!string.Equals(Alrolia.SDK.GlassesKey, _curGlassKey))
            {
                _curGlassKey = Alrolia.SDK.GlassesKey;
                // The parse runs first so that IsAlrolia5Glasses reads the newly stored IDs.
                OnGlassKeyChange();
                bool _isM5 = IsAlrolia5Glasses();
            }
        }
    }

    public bool IsAlrolia5Glasses() 
    {
        // True only when all three stored IDs match exactly.
        return _manufId == 1 && _produId == 8 && _curGlassId == 16;
    }

    void OnGlassKeyChange()
    {
        // Requests the info for the current SDK key with the "zh" language argument and
        // deserializes it directly into JsonGlasses.
        string jsonStr = AlroliaSDK.GetGlassInfo(Alrolia.SDK.GlassesKey, "zh");
        JsonGlasses json = JsonFx.Json.JsonReader.Deserialize<JsonGlasses>(jsonStr);
        _manufId = json.Manufacturer.ID;
        _produId = json.Product.ID;
        _curGlassId = json.Glass.ID;
    }
    #endregion
}
