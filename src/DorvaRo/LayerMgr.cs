/*
 * LayerNameType collects layer names as string constants, and LayerMgr keeps no state. Each value
 * must match a layer name defined in the project's tag and layer settings to resolve to a layer.
 */
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Layer 名字及临时管理类
    /// </summary>
    public class LayerNameType
    {
        public const string StageObjectLayer = "StageObjectLayer";
        public const string CharacterEffectLayer = "CharacterEffectLayer";
        public const string SceneEffectLayer = "SceneEffectLayer";
        /// <summary>
        /// UI is one of Unity's built-in layers; the constant's name differs from its value.
        /// </summary>
        public const string UILayer = "UI";
        public const string SceneTerranLayer = "SceneTerranLayer";
        public const string SceneObjectLayer = "SceneObjectLayer";
        public const string SceneDecorationLayer = "SceneDecorationLayer";
        public const string WaterLayer = "WaterLayer";
        public const string PlayerLayer = "PlayerLayer";
        public const string MonsterLayer = "MonsterLayer";
        public const string NPCLayer = "NPCLayer";
        public const string PathFindingOBLayer = "PathFindingOBLayer";
        public const string UI3D = "UI3D";
        public const string COVERUILayer = "CoverUI";
        public const string NoRender = "NoRender";
        public const string FogLayer = "FogLayer";
        public const string WallLayer = "WallLayer";
        /// <summary>
        /// Default is Unity's built-in layer 0.
        /// </summary>
        public const string Default = "Default";
    }

    /// <summary>
    /// Layer 管理类
    /// </summary>
    public class LayerMgr
    {
        public LayerMgr()
        {

        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
