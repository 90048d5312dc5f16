/*
 * Model holding a count and a dictionary of StageModel entries keyed by int.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DorvaRo
{
    public class CoinModel : BaseModel
    {
        public int count;
        public Dictionary<int,StageModel> stageModels = new Dictionary<int,StageModel>();
    }
}
