// Stands in for the VR head SDK: Alrolia, the SDK's scene component holding the device settings.
using UnityEngine;

/// <summary>
/// The one SDK object of the scene. SDK finds it, or makes a hidden one kept across scenes when
/// the scene has none.
/// </summary>
public class Alrolia : MonoBehaviour
{
    /// <summary>
    /// Which eye a camera renders.
    /// </summary>
    public enum Eye
    {
        Left,
        Right
    }

    private static Alrolia _sdk;

    public static Alrolia SDK
    {
        get
        {
            if (_sdk == null)
            {
                _sdk = FindObjectOfType<Alrolia>();
            }
            if (_sdk == null)
            {
                GameObject holder = new GameObject("Alrolia");
                DontDestroyOnLoad(holder);
                _sdk = holder.AddComponent<Alrolia>();
            }
            return _sdk;
        }
    }

    /// <summary>
    /// The key of the glasses in use; AlroliaSDK looks the glasses up by it.
    /// </summary>
    public string GlassesKey { get; set; }

    void Awake()
    {
        if (_sdk == null)
        {
            _sdk = this;
        }
    }
}
