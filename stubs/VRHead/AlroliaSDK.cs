// Stands in for the VR head SDK: AlroliaSDK, the calls into the headset's native library.
using UnityEngine;

/// <summary>
/// The native calls, answered without a device: glasses come from a small table, the head view
/// is the identity, and resetting the sensor turns the head back to straight ahead.
/// </summary>
public static class AlroliaSDK
{
    private static bool _timeWarp = true;

    /// <summary>
    /// The description of the glasses with that key as JSON (see GlassesInfo.ToJson); an unknown
    /// key describes the default glasses.
    /// </summary>
    public static string GetGlassInfo(string glassesKey, string language)
    {
        return GlassesInfo.Find(glassesKey).ToJson(language);
    }

    /// <summary>
    /// The field of view in degrees of the glasses in use (Alrolia.SDK.GlassesKey).
    /// </summary>
    public static int Unity_GetGlassesFOV()
    {
        return GlassesInfo.Find(Alrolia.SDK.GlassesKey).Fov;
    }

    /// <summary>
    /// Writes the last head view, a 4×4 matrix in 16 floats column by column, into view: the
    /// identity, since no sensor turns the head.
    /// </summary>
    public static void Unity_getLastHeadView(float[] view)
    {
        if (view == null)
        {
            return;
        }
        for (int i = 0; i < view.Length && i < 16; i++)
        {
            view[i] = i % 5 == 0 ? 1f : 0f;
        }
    }

    /// <summary>
    /// Makes the current direction straight ahead: the head's local rotation goes back to none.
    /// </summary>
    public static void Unity_ResetSensorOrientation()
    {
        AlroliaVRHead head = Object.FindObjectOfType<AlroliaVRHead>();
        if (head != null)
        {
            head.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Time warp re-projects frames on the device; here the setting is only kept.
    /// </summary>
    public static void Unity_SetEnableTimeWarp(bool enable)
    {
        _timeWarp = enable;
    }
}
