using System.Reflection;

namespace Horizon.Resource
{
    /// <summary>
    /// Calls a method of the target by name, with (string name, AssetRef asset, int error), when
    /// a load finishes. The method may be private.
    /// </summary>
    public class AssetLoadListener
    {
        private object _target;
        private string _methodName;

        public AssetLoadListener(object target, string methodName)
        {
            _target = target;
            _methodName = methodName;
        }

        public void OnLoaded(string name, AssetRef asset, int error)
        {
            MethodInfo method = _target.GetType().GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method.Invoke(_target, new object[] { name, asset, error });
        }
    }
}
