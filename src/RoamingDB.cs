/*
 * Holds a tour's scene data and a state machine on a prefab, and Awake publishes the instance in
 * InstScene. The serializable classes below describe each scene's panorama image, audio, view and
 * hotspot links.
 */
using UnityEngine;
using System;
using System.Linq;

public class RoamingDB : MonoBehaviour {

	public bftour BFScenes;

	public ICode.StateMachine m_StateMachine = null;

	public static RoamingDB InstScene;

	void Awake()
    {
		InstScene = this;
	}

	public bftourScene GetSence(int id)
	{
		if (BFScenes != null)
		{
			// Linear search for the first scene with this id; returns null when BFScenes is unset
			// or no scene matches.
			bftourScene BFSenceEntity = BFScenes.scene.Where(n => n.id == id).FirstOrDefault();
			if (BFSenceEntity != null)
			{
				return BFSenceEntity;
			}
		}
		return null;
	}

}

[Serializable]
public class bftour
{
	public string EnvironmentalSoundUrl;

	public string SceneName;

	public bftourScene[] scene;
}

[Serializable]
public class bftourScene
{
	public int id;

	public bftourSceneImage image;

	public bftourSceneHotspot[] hotspot;

	public string title;

	public string mediaUrl;

	public Vector3 view;
}

[Serializable]
public class bftourSceneImage
{
	public bftourSceneImageCube cube;

	public bftourSceneImageSphere sphere;

	/// <summary>
	/// Defaults to sphere unless the serialized data says otherwise.
	/// </summary>
	public SkyBoxenum type = SkyBoxenum.sphere;
}

[Serializable]
public class bftourSceneImageCube
{
	public string url;
}

[Serializable]
public class bftourSceneImageSphere
{
	public string url;
}

[Serializable]
public class bftourSceneHotspot
{
	public int nextSceneId;

	public Vector3 position;

	public Vector3 rotation;

	public string showText;
}
