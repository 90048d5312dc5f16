/*
 * Passes itself to App.QualityMgr.RegisterRenderScriptLevel at Start, using _EnableStartLevel
 * (default Mid) as its level.
 */
using UnityEngine;

/// <summary>
/// 渲染画质脚本切换
/// </summary>
public class RenderQualityLevel : MonoBehaviour
{
    public PQualityLevel _EnableStartLevel = PQualityLevel.Mid;

    void Start()
    {
        App.QualityMgr.RegisterRenderScriptLevel(this, PQualityType.script_qs, _EnableStartLevel);
    }
}
