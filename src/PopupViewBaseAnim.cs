/*
 * Opens a popup by growing it from zero width and 0.8 height to full scale over one second with
 * OutExpo on None, and shrinks it to zero over half a second on BringBack.
 */
using DG.Tweening;
using UnityEngine;

public class PopupViewBaseAnim : BaseSwitchViewAnim {
	public override Sequence PlayAnim( BFViewAnimType curType ) {
		if( _BFViewAnimType == BFViewAnimType.None && curType == BFViewAnimType.None ) {
			Sequence _seq = DOTween.Sequence();
			transform.localScale = new Vector3(0f, 0.8f, 1f);
			_seq.Append( transform.DOScale( new Vector3( 1f, 1f, 1f ), 1f )// 放大
				.SetEase(Ease.OutExpo)
				.SetAutoKill( false ) );
			return _seq;
		} else if( _BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack ) {
			Sequence _seq = DOTween.Sequence();
			_seq.Append( transform.DOScale( new Vector3( 0f, 0f, 0f ), 0.5f )
				.SetEase(Ease.OutSine) )
				.SetAutoKill( false );
			return _seq;
		}
		return null;
	}
}
