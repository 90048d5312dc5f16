/*
 * Shrinks the object to zero scale on BringBack and grows it back on None, each over 0.5 seconds;
 * other type pairs get null.
 */
using DG.Tweening;
using UnityEngine;

public class NoneSwitchViewAnim : BaseSwitchViewAnim {
	public Vector3 fromScale = Vector3.one;
    public override Sequence PlayAnim(BFViewAnimType curType) {
        if (_BFViewAnimType == BFViewAnimType.None && curType == BFViewAnimType.None)
        {
            Sequence seq = DOTween.Sequence();
			// Reuses the scale saved by a BringBack component on the same object, so BringBack
			// must play first; otherwise fromScale keeps Vector3.one.
			NoneSwitchViewAnim[] anims = gameObject.GetComponents<NoneSwitchViewAnim> ();
			if (anims != null && anims.Length > 0) {
				for (int i = 0; i < anims.Length; i++) {
					if (anims [i]._BFViewAnimType == BFViewAnimType.BringBack)
						fromScale = anims [i].fromScale;
				}
			}
			seq.Append( transform.DOScale( fromScale, 0.5f).SetEase( Ease.OutSine ) ).SetAutoKill( false );
            return seq;
        }
        else if (_BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack)
        {
			fromScale = transform.localScale;
			Sequence seq = DOTween.Sequence();
			seq.Append(transform.DOScale(new Vector3(0f,0,0), 0.5f).SetEase(Ease.OutSine)).SetAutoKill(false);
            return seq;
        }
        return null;
    }
}
