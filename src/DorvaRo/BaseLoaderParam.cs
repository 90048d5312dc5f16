namespace DorvaRo
{
    /// <summary>
    /// What ActorMgr is asked to load.
    /// </summary>
    public class BaseLoaderParam
    {
        public EntityType entityType;
    }

    /// <summary>
    /// A load by resource name: a stage's prefab, or a texture.
    /// </summary>
    public class StageLoaderParam : BaseLoaderParam
    {
        public string stageName;
    }

    /// <summary>
    /// A UI texture by resource name.
    /// </summary>
    public class UITextureParam : BaseLoaderParam
    {
        public string textureName;
    }
}
