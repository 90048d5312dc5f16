/*
 * Base component whose subclasses build DOTween sequences when views switch.
 */
using DG.Tweening;
using UnityEngine;

// Beef.UI.BaseViewController 视图切换动作基类
public abstract class BaseSwitchViewAnim : MonoBehaviour {
	public BFViewAnimType _BFViewAnimType;
	public abstract Sequence PlayAnim( BFViewAnimType curType );
}
