/*
 * Model data for a box: its names, position, opening time and opening length.
 */
using UnityEngine;

namespace DorvaRo
{
    public class BoxModel : BaseModel
    {
        public string boxName;
        public string avatarName;
        public Vector3 position;
        public float openTime;
        public float openLength;
    }
}
