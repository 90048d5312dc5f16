/*
 * Returns a 0.5-second OutSine sequence that rotates the object to local Euler angles (1, 1, 1)
 * when the requested type matches this component's None or BringBack type, and null otherwise.
 */
using DG.Tweening;
using UnityEngine;

public class NoneRotateViewAnim : BaseSwitchViewAnim {
	public override Sequence PlayAnim( BFViewAnimType curType ) {
		if( _BFViewAnimType == BFViewAnimType.None && curType == BFViewAnimType.None ) {
			Sequence seq = DOTween.Sequence();
			seq.Append( transform.DOLocalRotate( Vector3.one, 0.5f, RotateMode.Fast ).SetEase( Ease.OutSine ) ).SetAutoKill( false );
			return seq;
		} else if( _BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack ) {
			Sequence seq = DOTween.Sequence();
			seq.Append( transform.DOLocalRotate( Vector3.one, 0.5f, RotateMode.Fast ).SetEase( Ease.OutSine ) ).SetAutoKill( false );
			return seq;

		}
		return null;
	}
}
