/*
 * Unity component base whose empty OnClick and SetHitPosition hooks exist for subclasses to
 * override.
 */
using UnityEngine;

public class BFNodeBase : MonoBehaviour
{
    public  bool ShowWaiting = true;
	[HideInInspector]
    public  bool HitPositon = false;

    public virtual void OnClick()
    {
        
    }

	public virtual void SetHitPosition(Vector3 position)
	{
	}
}
