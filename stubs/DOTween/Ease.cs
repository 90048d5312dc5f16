// Stands in for the DOTween plug-in (DG.Tweening): Ease, the curves a tween can follow.
namespace DG.Tweening
{
    /// <summary>
    /// The easing curves the program asks for.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutSine,
        OutExpo
    }
}
