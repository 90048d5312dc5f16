using UnityEngine;
using DorvaRo;

/// <summary>
/// Makes its object the sphere around the viewer that a panorama picture is shown on: a full
/// sphere section with a renderer whose material the picture goes into. A 3D picture holds both
/// eyes, one above the other; the sphere shows the upper half. PicturePlayView adds it to its
/// play environment and calls InitArroundEnvironment once.
/// </summary>
public class CreatPlayEnvironment : MonoBehaviour
{
    private static CreatPlayEnvironment _instance;

    /// <summary>
    /// Found in the scene when asked before the component has woken.
    /// </summary>
    public static CreatPlayEnvironment Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CreatPlayEnvironment>();
            }
            return _instance;
        }
    }

    public bool m_Is3D = false;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void InitArroundEnvironment()
    {
        SphereMeshCreater sphere = GetComponent<SphereMeshCreater>();
        if (sphere == null)
        {
            sphere = gameObject.AddComponent<SphereMeshCreater>();
        }
        sphere.angle = 360f;

        if (GetComponent<MeshFilter>() == null)
        {
            gameObject.AddComponent<MeshFilter>();
        }
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        if (meshRenderer == null)
        {
            meshRenderer = gameObject.AddComponent<MeshRenderer>();
        }

        Material material = new Material(Shader.Find("Custom/Sphere"));
        if (m_Is3D)
        {
            material.SetTextureScale("_MainTex", new Vector2(1f, 0.5f));
            material.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f));
        }
        else
        {
            material.SetTextureScale("_MainTex", new Vector2(1f, 1f));
            material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        }
        meshRenderer.material = material;

        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
}
