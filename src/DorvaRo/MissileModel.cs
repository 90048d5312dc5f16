/*
 * Stage model for a missile, adding skill, animation and missile indices and a list of target
 * transforms.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DorvaRo
{
    public class MissileModel : StageModel
    {
        public int skillID;
        public int skillAnimationIndex;
        public int missileIndex;
        public List<Transform> targets = new List<Transform>();
    }
}
