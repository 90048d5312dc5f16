/*
 * String constants for tag names, such as StageObject, which EntityMgr.OnInit uses to find stage
 * entities. The first seven are Unity's built-in tags, and the others must be defined as tags in
 * the project. Unity throws when asked to find objects by a tag that is not defined.
 */
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Tag 名字及临时管理类
    /// </summary>
    public class TagMgr
    {
        public const string Untagged = "Untagged";
        public const string Respawn = "Respawn";
        public const string Finish = "Finish";
        public const string EditorOnly = "EditorOnly";
        public const string MainCamera = "MainCamera";
        public const string Player = "Player";
        public const string GameController = "GameController";
        public const string UIRoot = "UIRoot";
        public const string UICamera = "UICamera";
        public const string Monster = "Monster";
        public const string Portal = "Portal";
        public const string CutOffDoor = "CutOffDoor";
        public const string SpawnPoint = "SpawnPoint";
        public const string Friend = "Friend";
        public const string BillBoard = "BillBoard";
        public const string NPC = "NPC";
        public const string PlayerLeader = "PlayerLeader";
        public const string SkillEditorPlayer = "SkillEditorPlayer";
        public const string StageObject = "StageObject";
    }
}
