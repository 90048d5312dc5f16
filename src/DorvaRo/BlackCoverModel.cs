/*
 * Model data for a black cover: a duration and a material name.
 */
using UnityEngine;

namespace DorvaRo
{
    public class BlackCoverModel:BaseModel
    {
        public float duration;
        public string metarialName;
    }
}
