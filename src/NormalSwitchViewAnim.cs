/*
 * Returns a sequence holding only a 0.3-second tween with a no-op setter, acting as a plain delay,
 * when the requested type matches this component's None or BringBack type; otherwise null.
 */
using DG.Tweening;
using UnityEngine;

public class NormalSwitchViewAnim : BaseSwitchViewAnim {
	public override Sequence PlayAnim( BFViewAnimType curType ) {
		if( _BFViewAnimType == BFViewAnimType.None && curType == BFViewAnimType.None ) {

			Sequence sequence = DOTween.Sequence();
			sequence.Append( DOTween.To(
				t => { },
					0, 1, 0.3f ) );
			return sequence;
		} else if( _BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack ) {
			Sequence sequence = DOTween.Sequence();
			sequence.Append( DOTween.To(
					t => { },
					0, 1, 0.3f ) );
			return sequence;
		}
		return null;
	}
}
