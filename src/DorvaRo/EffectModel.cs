/*
 * EffectData describes one effect's name, position, start time, length, scale and self-destroy
 * flag. EffectModel holds a count and a dictionary of EffectData keyed by int.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class EffectData
    {
        public int id;
        public string name;
        public Vector3 position;
        public float startTime;
        public float length;
        public float scale;
        public bool isDistroyBySelf;
    }
    public class EffectModel : BaseModel
    {
        public int count;
        public Dictionary<int,EffectData> stageList = new Dictionary<int,EffectData>();
    }
}
