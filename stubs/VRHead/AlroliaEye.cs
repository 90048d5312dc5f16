// Stands in for the VR head SDK: AlroliaEye, which marks the camera of one eye under the head.
using UnityEngine;

/// <summary>
/// Sits beside a Camera under the AlroliaVRHead; eye says which one it renders.
/// </summary>
public class AlroliaEye : MonoBehaviour
{
    public Alrolia.Eye eye;
}
