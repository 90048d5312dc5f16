/*
 * Shows one video texture on two mesh renderers, one per eye, and fits it into a fixed 1440 by 780
 * area. SetScreenMesh swaps in new meshes and reapplies texture, stereo layout and rotation to
 * them. SetPlayMode picks which part of the texture each mesh samples and which layer it sits on.
 * Resize turns the source size and rotation into margins for both materials. Rotation is held in
 * each material's _Rotator value, which Flip and FlipByAngle write and Resize reads back, so every
 * layout or rotation change ends in a Resize with the last stored ScreenWidth and ScreenHeight.
 */
using UnityEngine;

namespace AlvoMex
{
public class BFScreenOutSide : IBFScreen {

    public Texture splash;
    /// <summary>
    /// Reference area for fitting. Its height over width, 780/1440 ≈ 0.5417, is the aspect Resize
    /// compares the media against, and fitted sizes are divided by it to get margins. It is static,
    /// so all instances share it.
    /// </summary>
    private static Vector2 MaxSize = new Vector2(1440, 780);
    /// <summary>
    /// Last rotation in degrees, kept in step with the materials' _Rotator by Flip, FlipByAngle and
    /// Resize. SetScreenMesh reapplies it to newly given meshes.
    /// </summary>
    public int m_Rotator = 0;
    private MeshFilter m_LeftMesh = null;
    private MeshFilter m_RightMesh = null;
    /// <summary>
    /// Current stereo layout. It starts as side-by-side, so the first SetScreenMesh sets up both
    /// meshes for that layout.
    /// </summary>
    private Video3DType _Is3D = Video3DType.VideoLR3D;



#region IBFScreen implementation

    void Awake()
    {
    }
    void OnDisable()
    {

    }
    public override void SetScreenMesh(MeshFilter leftMesh,MeshFilter rightMesh)
    {
        // The texture is read from the meshes held before this call, so it carries over to the new
        // pair. On the first call there are none, tex stays null and SetTexture below does
        // nothing.
        Texture2D tex = null;
        if (m_LeftMesh != null)
        {
            tex = m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
        }
        
        m_LeftMesh = leftMesh;
        m_RightMesh = rightMesh;

        SetTexture(tex);
        // Both meshes must be non-null from here on, because SetPlayMode uses both without checks.
        // FlipByAngle only takes effect once a nonzero ScreenWidth and ScreenHeight have been
        // stored.
        SetPlayMode(_Is3D);
        FlipByAngle(m_Rotator);
    }

	/// <summary>
	/// Uses the stored mesh directly, so this needs SetScreenMesh to have run first.
	/// </summary>
	public override GameObject GetLeftScrren()
	{
		return m_LeftMesh.gameObject;
	}

	public override GameObject GetRightScrren()
	{
		return m_RightMesh.gameObject;
	}

	public override int GetScreenRotator()
	{
		return m_Rotator;
	}

    public override void SetTexture(Texture tx)
    {
        // A null texture leaves both TextureInstance and the materials unchanged.
        if (tx == null)
        {
            return;
        }
        BraneTroCommon.Log("out screen SetTexture");
        base.SetTexture(tx);

        // The materials are updated only when both meshes are set; otherwise only the base class
        // records the texture.
        if (m_LeftMesh != null && m_RightMesh != null)
        {
            m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
            m_RightMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
        }
    }

    public override void SetPlayMode(Video3DType v3dType)
    {
        _Is3D = v3dType;
        
        // Side-by-side: the right mesh samples u 0 to 0.5 (scale 0.5, offset 0) and the left mesh
        // samples u 0.5 to 1 (offset 0.5). The same bounds are also sent to the shader as _ULeft,
        // _URight, _VBottom and _VTop.
        if (_Is3D == Video3DType.VideoLR3D)
        {
            string leftName = "layer_left";
            string rightName = "layer_right";
            
            
            
            Vector2 uv = new Vector2(0.5f, 1.0f);
            Vector2 offsetuv = new Vector2(0.0f, 0.0f);
            MeshRenderer render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
            render.material.SetTextureScale("_MainTex", uv);
            render.material.SetTextureOffset("_MainTex", offsetuv);
            render.material.SetFloat("_ULeft", 0f);
            render.material.SetFloat("_URight", 0.5f);
            render.material.SetFloat("_VBottom", 0f);
            render.material.SetFloat("_VTop", 1f);
            uv = new Vector2(0.5f, 1.0f);
            offsetuv = new Vector2(0.5f, 0.0f);
            render = m_LeftMesh.GetComponent<MeshRenderer>();
            render.material.SetTextureScale("_MainTex", uv);
            render.material.SetTextureOffset("_MainTex", offsetuv);
            // Each eye's mesh goes on its own named layer, and the right mesh is made visible for
            // stereo.
            m_LeftMesh.gameObject.layer = LayerMask.NameToLayer(leftName);
            m_RightMesh.gameObject.layer = LayerMask.NameToLayer(rightName);
            m_RightMesh.gameObject.SetActive(true);

            render.material.SetFloat("_ULeft", 0.5f);
            render.material.SetFloat("_URight", 1f);
            render.material.SetFloat("_VBottom", 0f);
            render.material.SetFloat("_VTop", 1f);
        }
        else if (_Is3D == Video3DType.VideoUD3D)
        {
            // Top-bottom: the right mesh samples v 0.5 to 1 (offset 0.5) and the left mesh samples
            // v 0 to 0.5, each across the full width.
            string leftName = "layer_left";
            string rightName = "layer_right";
            
            
            
            Vector2 uv = new Vector2(1.0f, 0.5f);
            Vector2 offsetuv = new Vector2(0.0f, 0.5f);
            MeshRenderer render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
            render.material.SetTextureScale("_MainTex", uv);
            render.material.SetTextureOffset("_MainTex", offsetuv);
            render.material.SetFloat("_ULeft", 0f);
            render.material.SetFloat("_URight", 1f);
            render.material.SetFloat("_VBottom", 0.5f);
            render.material.SetFloat("_VTop", 1f);
            uv = new Vector2(1.0f, 0.5f);
            offsetuv = new Vector2(0.0f, 0f);
            render = m_LeftMesh.GetComponent<MeshRenderer>();
            render.material.SetTextureScale("_MainTex", uv);
            render.material.SetTextureOffset("_MainTex", offsetuv);
            render.material.SetFloat("_ULeft", 0f);
            render.material.SetFloat("_URight", 1f);
            render.material.SetFloat("_VBottom", 0f);
            render.material.SetFloat("_VTop", 0.5f);
            m_LeftMesh.gameObject.layer = LayerMask.NameToLayer(leftName);
            m_RightMesh.gameObject.layer = LayerMask.NameToLayer(rightName);
            m_RightMesh.gameObject.SetActive(true);
            
            
        }
        else
        {
            // Any other layout is shown flat: both meshes sample the whole texture and sit on the
            // Default layer, and the right mesh is hidden so only the left one draws.
            string leftName = "Default";
            
            Vector2 uv = new Vector2(1.0f, 1f);
            Vector2 offsetuv = new Vector2(0.0f, 0.0f);
            MeshRenderer render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
            render.material.SetTextureScale("_MainTex", uv);
            render.material.SetTextureOffset("_MainTex", offsetuv);
            render.material.SetFloat("_ULeft", 0f);
            render.material.SetFloat("_URight", 1f);
            render.material.SetFloat("_VBottom", 0f);
            render.material.SetFloat("_VTop", 1f);
            
            
            render = m_LeftMesh.gameObject.GetComponent<MeshRenderer>();
            render.material.SetTextureScale("_MainTex", uv);
            render.material.SetTextureOffset("_MainTex", offsetuv);
            render.material.SetFloat("_ULeft", 0f);
            render.material.SetFloat("_URight", 1f);
            render.material.SetFloat("_VBottom", 0f);
            render.material.SetFloat("_VTop", 1f);
            m_LeftMesh.gameObject.layer = LayerMask.NameToLayer(leftName);
            m_RightMesh.gameObject.layer = LayerMask.NameToLayer(leftName);
            m_RightMesh.gameObject.SetActive(false);
        }
        // Refits with the last stored size, because the layout affects the width rule in Resize.
        // Before any size has been stored, both values are 0 and Resize returns at once.
        Resize(ScreenWidth, ScreenHeight);
    }


    /// <summary>
    /// Works out how much of the 1440 by 780 area the media should fill, then passes the empty
    /// margin per side, as fractions, to both materials as _UOffset and _VOffset. It returns
    /// without storing anything if either size is 0 or auto-resize is off.
    /// </summary>
    public override void Resize(int width, int height)
    {
        if (width == 0 || height == 0 || !_AutoResize)
        {
            return;
        }
        ScreenWidth = width;
        ScreenHeight = height;
        float w = width;
        float h = height;
              
        if (_Is3D == Video3DType.VideoLR3D)
        {
            
            float r = (float)(width)/(float)(height);
            BraneTroCommon.Log("**********3d width "+width+"height "+height+"fffff "+r);
            // A side-by-side frame at least 2.5 times as wide as it is high is treated as holding
            // two eyes, so only half its width counts. For example, 3840x1080 gives r ≈ 3.56 and w
            // = 1920.
            if(r >= 2.5)
            {
                w = width * 0.5f;
            }
        }

        Vector3 iScreenSize = new Vector3(MaxSize.x, MaxSize.y);
        float iScreenScale = iScreenSize.y / iScreenSize.x;
        // Rotation is read back from the left material. At 90 or 270 degrees width and height
        // trade places; the swap takes the raw arguments, so any halving above does not carry
        // over.
        m_Rotator = m_LeftMesh.gameObject.GetComponent<Renderer>().material.GetInt("_Rotator");
        if (m_Rotator == 90 || m_Rotator == 270)
        {
            w = height;
            h = width;
        }

        // iMediaAR is the media's height over width as it will appear. For 1920x1080, iMediaAR =
        // 0.5625 and iScaleAspectRatio = 0.5417 / 0.5625 ≈ 0.963.
        float iMediaAR = h / w;
        float iScaleAspectRatio = iScreenScale / iMediaAR;
        Vector3 iScaledSize = iScreenSize;
        MEDIA_SCALE scaleMode;
        // Landscape media: if it is less wide than the area (iMediaAR above 0.5417), the area
        // shrinks by iScaleAspectRatio and the height then follows from the width. 1920x1080 gives
        // 1386.7 by 780; 2350x1000 (iMediaAR 0.4255) keeps the full 1440 width and comes out 612.8
        // high.
        if (iMediaAR < 1.0f)
        {
            if (iScreenScale < 1.0f && iMediaAR > iScreenScale)
                iScaledSize *= iScaleAspectRatio;
            
            scaleMode = MEDIA_SCALE.SCALE_X_TO_Y;
        }
        else
        {
            // Portrait or square media: because this area's scale is below 1, the shrink test
            // never passes, and the width follows from the full 780 height. For example, 1080x1920
            // gives 780 / 1.778 ≈ 438.75 wide.
            if (iScreenScale > 1.0f && iMediaAR > iScreenScale)
                iScaledSize *= iScaleAspectRatio;
            
            scaleMode = MEDIA_SCALE.SCALE_Y_TO_X;
        }

        if (scaleMode == MEDIA_SCALE.SCALE_X_TO_Y)
            iScaledSize = new Vector3(iScaledSize.x, iScaledSize.x * iMediaAR, iScaledSize.z); 
        else if (scaleMode == MEDIA_SCALE.SCALE_Y_TO_X)
            iScaledSize = new Vector3(iScaledSize.y / iMediaAR, iScaledSize.y, iScaledSize.z);              
        
        w = iScaledSize.x;
        h = iScaledSize.y;
              

        // Half of the unused fraction goes to each side, clamped so it stays between 0 and 0.5. So
        // 1386.7 wide gives uOffset ≈ 0.0185, 438.75 wide gives about 0.348, and 612.8 high gives
        // vOffset ≈ 0.107.
        float uOffset =  Mathf.Clamp(1 - w / MaxSize.x, 0, 1) * 0.5f;
        float vOffset =  Mathf.Clamp(1 - h / MaxSize.y, 0, 1) * 0.5f;

        BraneTroCommon.Log("iWidth"+w+" iHeight"+h);

        // Both eyes get the same margins.
        m_LeftMesh.gameObject.GetComponent<Renderer>().material.SetFloat("_UOffset", uOffset);
        m_LeftMesh.gameObject.GetComponent<Renderer>().material.SetFloat("_VOffset", vOffset);
        
        m_RightMesh.gameObject.GetComponent<Renderer>().material.SetFloat("_UOffset", uOffset);
        m_RightMesh.gameObject.GetComponent<Renderer>().material.SetFloat("_VOffset", vOffset);  
    }
    
    /// <summary>
    /// Steps the rotation 0, 90, 180, 270 and back to 0, starting from the left material's current
    /// _Rotator. It writes the result to both materials and refits, and does nothing until a
    /// nonzero size has been stored.
    /// </summary>
    public override void Flip()
    {
        if (ScreenWidth == 0 || ScreenHeight == 0)
        {
            return;
        }

        m_Rotator = m_LeftMesh.gameObject.GetComponent<Renderer>().material.GetInt("_Rotator");
        m_Rotator += 90;
        if (m_Rotator >= 360)
        {
            m_Rotator = 0;
        }
        
        m_LeftMesh.gameObject.GetComponent<Renderer>().material.SetInt("_Rotator", m_Rotator);
        m_RightMesh.gameObject.GetComponent<Renderer>().material.SetInt("_Rotator", m_Rotator);

        Resize(ScreenWidth, ScreenHeight);
    }

    public override void FlipByAngle(int angle)
    {
        if (ScreenWidth == 0 || ScreenHeight == 0)
        {
            return;
        }
        
        // The angle is taken as given. Only 360 and above is replaced, with 0 rather than a
        // remainder, so 450 becomes 0. Any value other than 90 or 270 leaves Resize's width and
        // height unswapped.
        m_Rotator = angle;
        if (m_Rotator >= 360)
        {
            m_Rotator = 0;
        }

        m_LeftMesh.gameObject.GetComponent<Renderer>().material.SetInt("_Rotator", m_Rotator);
        m_RightMesh.gameObject.GetComponent<Renderer>().material.SetInt("_Rotator", m_Rotator);

        Resize(ScreenWidth, ScreenHeight);
    }

#endregion

    // Update is called once per frame
    void Update()
    {
	
    }
}
}
