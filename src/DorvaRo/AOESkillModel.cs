/*
 * Data for an area-of-effect skill. AOESkillModel ties a skill and an animation index to one
 * entity and keeps its AOESkillItemModel entries in a dictionary keyed by int. Each item gives an
 * area type, two parameters, a position, speed and timing, plus a hit callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class AOESkillItemModel : BaseModel
    {
        public string bundleName;
        public AOEAreaType aoetype;
        public float param1;
        public float param2;
        public Vector3 position;
        public float speed;
        public float duration;
        public float interval;
        public hitHandle hit;
    }
    public class AOESkillModel : BaseModel
    {
        public int skillID;
        public int entityID;
        public EntityType entityType;
        public int animationIndex;
        public Dictionary<int, AOESkillItemModel> items = new Dictionary<int, AOESkillItemModel>();
    }
}
