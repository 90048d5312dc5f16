using UnityEngine;

/// <summary>
/// The scene's own objects. CreateSceneCamera gives the loaded scene its camera, once.
/// </summary>
public class SceneMgr
{
    public const string SCENE_CAMERA = "SceneCamera";

    public void CreateSceneCamera()
    {
        if (GameObject.Find(SCENE_CAMERA) == null)
        {
            new GameObject(SCENE_CAMERA).AddComponent<Camera>();
        }
    }
}
