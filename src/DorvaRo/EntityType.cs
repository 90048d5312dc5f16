namespace DorvaRo
{
    /// <summary>
    /// What an entity or a load is: ActorMgr picks its loader by it.
    /// </summary>
    public enum EntityType
    {
        Stage,
        Effect,
        Coin,
        Missile,
        AnimationMissile,
        InCompleteShadow,
        BlackCover,
        CameraPath,
        StageObject,
        TTexture,
        UITexture,
        Empty,
        SyncGameObject
    }
}
