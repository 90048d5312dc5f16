/*
 * Model data for a camera path: first and last positions and angles, plus a destination transform.
 */
using UnityEngine;

namespace DorvaRo
{
    public class CameraPathModel:BaseModel
    {
        public string name;
        public Vector3 firstPosition;
        public Vector3 lastPosition;
        public Vector3 firstAngle;
        public Vector3 lastAngle;
        public Transform destination;
    }
}
