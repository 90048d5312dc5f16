namespace Horizon.Resource
{
    /// <summary>
    /// A loaded asset handed to a load callback. Release drops the reference; the asset itself
    /// stays with the resource system.
    /// </summary>
    public class AssetRef
    {
        public object Asset { get; private set; }
        public string Name { get; private set; }

        public AssetRef(string name, object asset)
        {
            Name = name;
            Asset = asset;
        }

        public void Release(bool unloadNow)
        {
            Asset = null;
        }
    }
}
