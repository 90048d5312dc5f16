/*
 * Holds the loading indicator prefab that ImageStart.Init clones.
 */
using UnityEngine;

public class PictureAssetRegister : MonoBehaviour {
    public GameObject MLoadingProgress;
}
