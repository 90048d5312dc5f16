using UnityEngine;

public class AddHotSpotTarget : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// Kinds of asset a roaming scene loads, used to pick how a loaded file is applied.
/// </summary>
public class RoamSceneTypeEnum
{
    public enum AssetType
    {
        TypeXML,//xml表，根据xml表找到对应的url
        TypeHotSpotTexture,//热点图
        TypeAroundTexture,//环境贴图
        TypeVideo,
        TypeAudio,//热点音效
    }
}
