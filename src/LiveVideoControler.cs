/*
 * A Unity MonoBehaviour whose Start and Update callbacks are both empty.
 */
using UnityEngine;

//直播的控制

public class LiveVideoControler : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
       
    }
}
