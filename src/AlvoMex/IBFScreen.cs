/*
 * Defines the common surface of the video screens: a shared texture slot, the last size given to
 * Resize, and setters for meshes or objects, layout and rotation that do nothing unless a subclass
 * overrides them.
 */
using UnityEngine;

namespace AlvoMex
{
public abstract class IBFScreen : MonoBehaviour {

	/// <summary>
	/// Starts true; the subclasses' Resize returns at once while it is false.
	/// </summary>
	protected bool _AutoResize = true;
    public int ScreenWidth
    {
        get;set;
    }

    public int ScreenHeight
    {
        get;set;
    }

    public Texture TextureInstance
    {
        get;
        protected set;
    }

    /// <summary>
    /// Only records the texture; subclasses call this before applying it.
    /// </summary>
    public virtual void SetTexture(Texture tx)
    {
        TextureInstance = tx;
    }

    public virtual void DestroySelf()
    {
        // Destroys the whole GameObject immediately, not just this component.
        DestroyImmediate(this.gameObject);
    }

    public virtual void Resize(int width, int height)
    {
        
    }

    public virtual void Flip()
    {
        
    }

    public virtual void FlipByAngle(int angle)
    {
        
    }

	public virtual int GetScreenRotator()
	{
		return 0;
	}
	
	public virtual void SetScreenMesh(MeshFilter leftMesh,MeshFilter rightMesh)
	{

	}

	
    public virtual void SetScreenObj(GameObject left,GameObject right)
    {
        
    }


    public virtual GameObject GetLeftScrren()
    {
        return null;
    }

    public virtual GameObject GetRightScrren()
    {
        return null;
    }

    public virtual void SetPlayMode(Video3DType v3dType)
    {
        
    }

	public virtual void SetVideoModelType(VideoModelType videoModelType)
	{
		
	}
}

}
