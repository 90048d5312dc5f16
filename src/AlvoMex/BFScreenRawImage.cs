/*
 * Shows a video texture on two UI RawImage elements, one per eye, and fits it into a 1440 by 800
 * area. SetScreenObj takes the RawImage components from the given objects and reapplies texture,
 * layout and rotation to them. Only side-by-side stereo splits the texture; every other layout is
 * shown flat with the right image hidden. As in the mesh version, rotation is held in each
 * material's _Rotator, and Resize turns size and rotation into margins passed as _UOffset and
 * _VOffset. Graphics are marked dirty after each change so the UI rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AlvoMex
{
public class BFScreenRawImage : IBFScreen {

    public Texture splash;

    /// <summary>
    /// Reference area; its height over width is 800/1440 ≈ 0.5556, which Resize compares against
    /// the media aspect.
    /// </summary>
    private Vector2 _MaxSize = new Vector2(1440, 800);
    public int m_Rotator = 0;
    private RawImage m_LeftImg = null;
    private RawImage m_RightImg = null;
    /// <summary>
    /// Starts flat, so the first SetScreenObj hides the right image.
    /// </summary>
    private Video3DType _Is3D = Video3DType.Video2D;



#region IBFScreen implementation

    void Awake()
    {
    }
    void OnDisable()
    {

    }
    public override void SetScreenObj(GameObject left, GameObject right)
    {
        // The texture carries over from the previously held left image; on the first call there is
        // none, so SetTexture returns early. Both objects must carry a RawImage, because the later
        // calls use both without checks.
        Texture2D tex = null;
        if (m_LeftImg != null)
        {
            tex = m_LeftImg.mainTexture as Texture2D ;
        }
        
        m_LeftImg = left.GetComponent<RawImage>();
        m_RightImg = right.GetComponent<RawImage>();
        
        
        SetTexture(tex);
        SetPlayMode(_Is3D);
        FlipByAngle(m_Rotator);
    }
    
    public override GameObject GetLeftScrren()
    {
        return m_LeftImg.gameObject;
    }
    
    public override GameObject GetRightScrren()
    {
        return m_RightImg.gameObject;
    }
    
    public override int GetScreenRotator()
    {
        return m_Rotator;
    }
    
    public override void SetTexture(Texture tx)
    {
        if (tx == null)
        {
            return;
        }
        BraneTroCommon.Log("out screen SetTexture");
        base.SetTexture(tx);
        
        
        // Both images must already be set, as there is no null check here.
        m_LeftImg.texture = tx;
        m_RightImg.texture = tx;

        // Marks layout, vertices and material dirty so the UI redraws with the new texture.
        m_LeftImg.SetAllDirty();
        m_RightImg.SetAllDirty();
    }
    
    public override void SetPlayMode(Video3DType v3dType)
    {
        _Is3D = v3dType;
        
        // Side-by-side: the right image shows u 0 to 0.5 and the left image shows u 0.5 to 1. Only
        // the inner bound of each is sent to the shader: _URight on the right image, _ULeft on the
        // left.
        if (_Is3D == Video3DType.VideoLR3D)
        {
            string leftName = "layer_left";
            string rightName = "layer_right";
            
            
            
            Vector2 uv = new Vector2(0.5f, 1.0f);
            Vector2 offsetuv = new Vector2(0.0f, 0.0f);

            m_RightImg.material.SetTextureScale("_MainTex", uv);
            m_RightImg.material.SetTextureOffset("_MainTex", offsetuv);
            m_RightImg.material.SetFloat("_URight", 0.5f);

            uv = new Vector2(0.5f, 1.0f);
            offsetuv = new Vector2(0.5f, 0.0f);

            m_LeftImg.material.SetTextureScale("_MainTex", uv);
            m_LeftImg.material.SetTextureOffset("_MainTex", offsetuv);
            m_LeftImg.gameObject.layer = LayerMask.NameToLayer(leftName);
            m_RightImg.gameObject.layer = LayerMask.NameToLayer(rightName);
            m_RightImg.gameObject.SetActive(true);
            m_LeftImg.material.SetFloat("_ULeft", 0.5f);

        }
        else
        {
            // Any other layout, top-bottom included, is shown flat. Both images get the full
            // texture, the two bounds changed above are reset to 1 and 0, both go on the Default
            // layer, and the right image is hidden.
            string leftName = "Default";
            
            Vector2 uv = new Vector2(1.0f, 1f);
            Vector2 offsetuv = new Vector2(0.0f, 0.0f);

            m_RightImg.material.SetTextureScale("_MainTex", uv);
            m_RightImg.material.SetTextureOffset("_MainTex", offsetuv);
            m_RightImg.material.SetFloat("_URight", 1f);

            m_LeftImg.material.SetTextureScale("_MainTex", uv);
            m_LeftImg.material.SetTextureOffset("_MainTex", offsetuv);
            m_LeftImg.material.SetFloat("_ULeft", 0f);

            m_LeftImg.gameObject.layer = LayerMask.NameToLayer(leftName);
            m_RightImg.gameObject.layer = LayerMask.NameToLayer(leftName);
            m_RightImg.gameObject.SetActive(false);
        }
        // Margins are recomputed before the final dirty marks, so the rebuild picks up both the
        // layout and the size.
        Resize(ScreenWidth, ScreenHeight);

        m_LeftImg.SetAllDirty();
       m_RightImg.SetAllDirty();
    }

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
             

        // Same fitting as the mesh screen, but against an 800-high area and without the
        // side-by-side width halving. For 1920x1080, iMediaAR 0.5625 is above 0.5556, so the area
        // shrinks by 0.9877 to 1422.2 by 800, giving uOffset ≈ 0.0062 and vOffset 0.
        Vector3 iScreenSize = new Vector3(_MaxSize.x, _MaxSize.y);
        float iScreenScale = iScreenSize.y / iScreenSize.x;
        // At 90 or 270 degrees width and height are swapped, so a 1080x1920 frame turned 90
        // degrees fits like 1920x1080.
        m_Rotator = m_LeftImg.material.GetInt("_Rotator");
        if (m_Rotator == 90 || m_Rotator == 270)
        {
            float t = w;
            w = h;
            h = t;
        }

        float iMediaAR = h / w;
        float iScaleAspectRatio = iScreenScale / iMediaAR;
        Vector3 iScaledSize = iScreenSize;
        MEDIA_SCALE scaleMode;
        if (iMediaAR < 1.0f)
        {
            if (iScreenScale < 1.0f && iMediaAR > iScreenScale)
                iScaledSize *= iScaleAspectRatio;
            
            scaleMode = MEDIA_SCALE.SCALE_X_TO_Y;
        }
        else
        {
            // Because this area's scale is below 1, portrait media never shrinks the area; the
            // full 800 height is kept and the width follows from it.
            if (iScreenScale > 1.0f && iMediaAR > iScreenScale)
                iScaledSize *= iScaleAspectRatio;
            
            scaleMode = MEDIA_SCALE.SCALE_Y_TO_X;
        }

        if (scaleMode == MEDIA_SCALE.SCALE_X_TO_Y)
            iScaledSize = new Vector3(iScaledSize.x, iScaledSize.x * iMediaAR); 
        else if (scaleMode == MEDIA_SCALE.SCALE_Y_TO_X)
            iScaledSize = new Vector3(iScaledSize.y / iMediaAR, iScaledSize.y);              
        
        w = iScaledSize.x;
        h = iScaledSize.y;
       

        float uOffset =  Mathf.Clamp(1 - w / _MaxSize.x, 0, 1) * 0.5f;
        float vOffset =  Mathf.Clamp(1 - h / _MaxSize.y, 0, 1) * 0.5f;

        BraneTroCommon.Log("iWidth"+w+" iHeight"+h);

        m_LeftImg.material.SetFloat("_UOffset", uOffset);
        m_LeftImg.material.SetFloat("_VOffset", vOffset);
        
        m_RightImg.material.SetFloat("_UOffset", uOffset);
        m_RightImg.material.SetFloat("_VOffset", vOffset);  
    }
    
    /// <summary>
    /// Cycles 0, 90, 180, 270 from the left material's current value, writes the result to both
    /// materials and refits. Nothing happens until a nonzero size has been stored.
    /// </summary>
    public override void Flip()
    {
        if (ScreenWidth == 0 || ScreenHeight == 0)
        {
            return;
        }
        
        m_Rotator = m_LeftImg.material.GetInt("_Rotator");
        m_Rotator += 90;
        if (m_Rotator >= 360)
        {
            m_Rotator = 0;
        }
        
        m_LeftImg.material.SetInt("_Rotator", m_Rotator);
        m_RightImg.material.SetInt("_Rotator", m_Rotator);
        
        Resize(ScreenWidth, ScreenHeight);
    }
    
    public override void FlipByAngle(int angle)
    {
        if (ScreenWidth == 0 || ScreenHeight == 0)
        {
            return;
        }
        
        // Only 360 and above is reset to 0; other values are stored as given.
        m_Rotator = angle;
        if (m_Rotator >= 360)
        {
            m_Rotator = 0;
        }
        
        m_LeftImg.material.SetInt("_Rotator", m_Rotator);
        m_RightImg.material.SetInt("_Rotator", m_Rotator);
        
        Resize(ScreenWidth, ScreenHeight);
    }
    
#endregion
    
    
    
}
}
