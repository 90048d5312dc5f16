// Stands in for the VR head SDK: AlroliaVRHead, the head of the rig that the eye cameras hang under.
using UnityEngine;

/// <summary>
/// The head the headset's sensor turns. With no sensor here the head stays where it is put;
/// trackRotation is kept for the callers that pause tracking.
/// </summary>
public class AlroliaVRHead : MonoBehaviour
{
    /// <summary>
    /// Whether the sensor turns the head.
    /// </summary>
    public bool trackRotation = true;

    private Camera _mainCamera;

    /// <summary>
    /// The camera under the head tagged "MainCamera"; failing that, the first camera under it.
    /// The answer is kept until that camera is destroyed.
    /// </summary>
    public Camera getMainCamera()
    {
        if (_mainCamera == null)
        {
            Camera[] cameras = GetComponentsInChildren<Camera>(true);
            for (int i = 0; i < cameras.Length && _mainCamera == null; i++)
            {
                if (cameras[i].CompareTag("MainCamera"))
                {
                    _mainCamera = cameras[i];
                }
            }
            if (_mainCamera == null && cameras.Length > 0)
            {
                _mainCamera = cameras[0];
            }
        }
        return _mainCamera;
    }
}
