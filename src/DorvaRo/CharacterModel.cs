/*
 * Adds a position and a rotation to BaseModel's fields.
 */
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// 角色、怪物、spawnPoint的子弹
    /// </summary>
    public class CharacterModel : BaseModel
    {
        public Vector3 position;
        public Quaternion rotation;
    }
}
