using System.Collections;

namespace Horizon
{
    /// <summary>
    /// Runs a coroutine for code that is not a MonoBehaviour, on the object that holds Main.
    /// </summary>
    public static class Coroutines
    {
        public static void Run(IEnumerator routine)
        {
            App.Instance.StartCoroutine(routine);
        }
    }
}
