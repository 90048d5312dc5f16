using UnityEngine;

/// <summary>
/// The reset-view button below the user's gaze. Its height depends on the scene: playback views
/// move it lower and put it back when they close.
/// </summary>
public class ResetFollow : MonoBehaviour
{
    public void SetTargetDefaultPositionY(float y)
    {
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(position.x, y, position.z);
    }
}
