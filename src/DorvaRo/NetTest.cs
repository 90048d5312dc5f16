/*
 * MonoBehaviour with a static token string shared by every instance. When CheckTokenCor is started
 * as a coroutine, it wakes every two seconds and checks whether the token has been set.
 */
using UnityEngine;
using System.Collections;

namespace DorvaRo
{
    public class NetTest : UnityEngine.MonoBehaviour
    {
        public void OnEnable()
        {
            
        }

        public static string token = string.Empty;

        void Update()
        {
        }

        public IEnumerator CheckTokenCor()
        {
            while (true)
            {
                yield return new UnityEngine.WaitForSeconds(2f);
                if (token != System.String.Empty)
                {
                    
                }
            }
        }
    }
}
