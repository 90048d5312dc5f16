// Stands in for the DOTween plug-in (DG.Tweening): RotateMode, how a rotation tween turns.
namespace DG.Tweening
{
    /// <summary>
    /// Fast turns each angle the short way round, never more than 180 degrees.
    /// </summary>
    public enum RotateMode
    {
        Fast
    }
}
