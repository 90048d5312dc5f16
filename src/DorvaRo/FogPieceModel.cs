using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Model data for a fog piece, adding only a duration to BaseModel.
    /// </summary>
    public class FogPieceModel : BaseModel {
        public float length;//持续时间，-1表示一直持续，需要手动结束
    }
}
