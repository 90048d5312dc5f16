/*
 * Model data for a stage object: root and texture names, position, scale, timing, an effect id and
 * a center point.
 */
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// 场景装饰物
    /// </summary>
    public class StageModel : BaseModel
    {
        public string rootName;
        public string textureName;
        public Vector3 position;
        public float scale;
        public float startTime;//开始时间
        public float length;//持新时间
        public int effectID;
        public Vector3 center;
    }
}
