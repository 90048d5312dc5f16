/*
 * Applies per-device quality settings stored in App.DataMgr.QualitySettingData. A one-time global
 * pass sets Unity's quality level, anti-aliasing, shader LOD and fog. The Register methods let
 * individual scripts, lights, cameras and particle roots be disabled or have their culling masks
 * changed. Each getter walks the current DeviceQualityInfo chain. When any link in that chain is
 * null, the getter falls back to an automatic choice from QualitySettingData, or to -1 or null.
 * Render integers are cast straight to enums, while configured memory values go through
 * GetUsedMemoryLvl first. Levels are compared by their underlying integers, so the numeric order
 * of PQualityLevel members decides every outcome.
 */
using System;
using UnityEngine;
using DorvaRo;

/// <summary>
/// 设置用户质量画质设定接口。
/// </summary>
public class GameQualityManager : MagicTtSingleton<GameQualityManager>
{
    /// <summary>
    /// 应用设备是否初始化过了
    /// </summary>
    private bool _initializedGameSettings = false;

    /// <summary>
    /// 当前设备信息
    /// </summary>
    private DeviceQualityInfo CurDeviceInfo
    {
        // The device record is kept in the shared QualitySettingData, not in this class, so each
        // getter reads whatever record is stored there at the moment it is called; a null record
        // sends every getter to its fallback.
        get
        {
            return App.DataMgr.QualitySettingData._curDeviceInfo;
        }
        set
        {
            App.DataMgr.QualitySettingData._curDeviceInfo = value;
        }
    }

    /// <summary>
    /// 启动。
    /// </summary>
    public void Start()
    {
        // Only forwards to the guarded init, so calling Start more than once applies nothing new.
        InitQualitySettings();
    }

    /// <summary>
    /// 初始化画质设定（只执行一次）
    /// </summary>
    public void InitQualitySettings()
    {
        // Guard that limits InitQualitySettings to one run per manager instance.
        if (_initializedGameSettings)
        {
            return;
        }
        // The flag is set before the settings are applied, so if RegisterCommonQualitySetting
        // throws, a later InitQualitySettings call will not retry.
        _initializedGameSettings = true;
        // Calling RegisterCommonQualitySetting directly skips this guard and applies the global
        // settings again.
        RegisterCommonQualitySetting();
    }

    /// <summary>
    /// 注册公共设定选项
    /// </summary>
    public void RegisterCommonQualitySetting()
    {
        // 设置画质档次
        QualitySettings.SetQualityLevel((int)quality_level());
        // 设置抗锯齿等级
        QualitySettings.antiAliasing = Mathf.Clamp((int)quality_msaa(), 1, 4);
        // 设置全局模型LOD
        int global_lod = shader_global_lod_qs();
        // Before this point the quality index has been set from quality_level(), and anti-aliasing
        // from quality_msaa() clamped to 1–4 (an enum value of 0 becomes 1, and 8 becomes 4). A
        // value of -1 means no render settings exist, and Shader.globalMaximumLOD is left
        // unchanged.
        if (global_lod != -1)
        {
            // Configured LODs are held to 100–600: for example 50 becomes 100, 800 becomes 600,
            // and 300 stays 300.
            Shader.globalMaximumLOD = Mathf.Clamp(global_lod, 100, 600);
        }
        // 设置迷雾
        if (fog_qs() == 0)
        {
            // Fog is only ever turned off here. Any fog level whose underlying value is not 0
            // leaves RenderSettings.fog as the scene already had it.
            RenderSettings.fog = false;
        }
    }

    /// <summary>
    /// 注册使用内存相关设定
    /// </summary>
    public bool RegisterMemoryLevel(PQualityType type, PQualityLevel thisLvl)
    {
        // Mid is only a starting value; every case, default included, overwrites lvl before it is
        // compared.
        PQualityLevel lvl = PQualityLevel.Mid;
        // Each memory or audio type reads its own configured field, falling back to
        // AutoChooseMemoryLevel when the settings chain is missing.
        switch (type)
        {
            case PQualityType.scene_d_memory_qs:
                lvl = scene_d_memory_qs();
                break;
            case PQualityType.uitex_memory_q:
                lvl = uitex_memory_q();
                break;
            case PQualityType.partical_memory_qs:
                lvl = partical_memory_qs();
                break;
            case PQualityType.character_memory_qs:
                lvl = character_memory_qs();
                break;
            case PQualityType.other_memory_qs:
                lvl = other_memory_qs();
                break;
            case PQualityType.lightmap_memory_qs:
                lvl = lightmap_memory_qs();
                break;
            case PQualityType.bg_audio_mem_qs:
                lvl = bg_audio_mem_qs();
                break;
            case PQualityType.ui_audio_mem_qs:
                lvl = ui_audio_mem_qs();
                break;
            case PQualityType.skill_audio_mem_qs:
                lvl = skill_audio_mem_qs();
                break;
            case PQualityType.voice_audio_mem_qs:
                lvl = voice_audio_mem_qs();
                break;
            case PQualityType.scene_audio_mem_qs:
                lvl = scene_audio_mem_qs();
                break;
            case PQualityType.special_audio_mem_qs:
                lvl = special_audio_mem_qs();
                break;
            default:
                // Types with no memory entry, such as script_qs or the cull-layer types, are
                // compared as Low_Default.
                lvl = PQualityLevel.Low_Default;
                break;
        }
        // Convert.ToInt32 on an enum value gives its underlying integer, so the comparison below
        // uses numeric order.
        int iCfgLvl = Convert.ToInt32(lvl);
        int iCurLvl = Convert.ToInt32(thisLvl);

        // Returns true only when the configured level is strictly below the caller's level. For
        // example, configured 1 with thisLvl 2 gives true, while equal levels give false. What
        // true means is decided by the caller.
        return iCfgLvl < iCurLvl;
    }

    /// <summary>
    /// 注册渲染脚本相关设定
    /// </summary>
    public void RegisterRenderScriptLevel(MonoBehaviour script, PQualityType type, PQualityLevel thisLvl)
    {
        // Only script_qs is handled; every other type falls through and changes nothing.
        switch (type)
        {
            case PQualityType.script_qs:
                // The enum < operator compares underlying values. When the configured script level
                // is below thisLvl, the script's whole GameObject is deactivated, not just this
                // component.
                if (this.script_qs() < thisLvl)
                {
                    // A null script is tolerated; there is simply nothing to deactivate.
                    if (script != null)
                        script.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 注册 相机/灯光  遮罩层相关设定
    /// </summary>
    public void RegisterCullLayers(GameObject obj, PQualityType type)
    {
        // A null object, or a type other than the two cull-layer types, leaves every mask
        // unchanged.
        if (obj == null)
            return;

        switch (type)
        {
            case PQualityType.light_cull_layers:
                Light light = obj.GetComponent<Light>();
                // An object with no Light component is skipped silently; the camera case below
                // handles a missing Camera the same way.
                if (light == null)
                    return;

                // The setting is a comma-separated list of layer names, and each name's bit is
                // cleared from the light's mask. A null list, which is what missing settings
                // produce, skips this pass.
                string l_cullStr = this.light_cull_layers();
                if (l_cullStr != null)
                {
                    string[] strlist = l_cullStr.Split(',');
                    for (int i = 0; i < strlist.Length; i++)
                    {
                        light.cullingMask &= ~(1 << LayerMask.NameToLayer(strlist[i]));
                    }
                }

                // The force-render list runs after the ignore list, so a layer named in both lists
                // ends up rendered.
                l_cullStr = this.light_not_cull_layers();
                if (l_cullStr != null)
                {
                    string[] strlist = l_cullStr.Split(',');
                    for (int i = 0; i < strlist.Length; i++)
                    {
                        light.cullingMask |= 1 << LayerMask.NameToLayer(strlist[i]);
                    }
                }
                break;
            case PQualityType.camera_cull_layers:
                Camera camera = obj.GetComponent<Camera>();
                // Only the Camera on this object is changed, using the same two passes as the
                // light case.
                if (camera == null)
                    return;

                // First pass: each layer named in the camera ignore list has its bit cleared from
                // the camera's culling mask.
                string cameraCullStr = this.camera_cull_layers();
                if (cameraCullStr != null)
                {
                    string[] strlist = cameraCullStr.Split(',');
                    for (int i = 0; i < strlist.Length; i++)
                    {
                        camera.cullingMask &= ~(1 << LayerMask.NameToLayer(strlist[i]));
                    }
                }

                // Second pass: bits are set for the force-render layers, which again overrides any
                // overlap with the ignore list.
                cameraCullStr = this.camera_not_cull_layers();
                if (cameraCullStr != null)
                {
                    string[] strlist = cameraCullStr.Split(',');
                    for (int i = 0; i < strlist.Length; i++)
                    {
                        camera.cullingMask |= 1 << LayerMask.NameToLayer(strlist[i]);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 注册粒子相关设定
    /// </summary>
    public void RegisterParticleLevel(GameObject particleRoot, PQualityType type, PQualityLevel thisLvl)
    {
        ParticalQualityDetail detail = null;
        // Only the scene and skill particle types map to a detail; any other type leaves detail
        // null, and nothing is hidden.
        switch (type)
        {
            case PQualityType.scene_particale_qs:
                detail = scene_particale_qs();
                break;
            case PQualityType.skill_partical_qs:
                detail = skill_partical_qs();
                break;
        }

        // detail is also null when particle settings are missing, so without configuration no
        // particle root is ever hidden.
        if (detail != null)
        {
            int showLvl = detail.partical_show_qs;
            int setLvl = Convert.ToInt32(thisLvl);
            // The root is hidden when the configured show level is higher than the caller's level.
            // For example, partical_show_qs 3 with thisLvl 2 deactivates it, while 2 with 2 leaves
            // it on. The direction is the reverse of the memory and script checks. particleRoot
            // must be non-null whenever a detail exists.
            if (showLvl > setLvl)
            {
                particleRoot.SetActive(false);
            }
        }
    }

    public QualityLevel quality_level()
    {
        // If the record, its render detail or its quality settings are missing, the automatically
        // chosen QualityLevel is used.
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.quality_setting_qs == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseQualityLevel();
        }

        // The stored int passes through the enum cast unchanged, so the (int) cast in
        // RegisterCommonQualitySetting gives back the same quality index. For example, a stored 3
        // leads to SetQualityLevel(3).
        return (UnityEngine.QualityLevel)(CurDeviceInfo.detail_render_qs.quality_setting_qs.quality_level);
    }

    public QS_MSAA quality_msaa()
    {
        // This also falls back when render_setting_qs is missing, even though the value is read
        // from quality_setting_qs. Both must be present for the configured MSAA to be used.
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null || CurDeviceInfo.detail_render_qs.quality_setting_qs == null)
        {
            // The automatic fallback maps Simple and Good to 2x, Fast and Fastest to 1x, and every
            // other level to 4x.
            QualityLevel qualityLvl = App.DataMgr.QualitySettingData.AutoChooseQualityLevel();
            if (qualityLvl == QualityLevel.Simple || qualityLvl == QualityLevel.Good)
            {
                return QS_MSAA.x2;
            }
            else if (qualityLvl == QualityLevel.Fast || qualityLvl == QualityLevel.Fastest)
            {
                return QS_MSAA.x1;
            }
            else
            {
                return QS_MSAA.x4;
            }
        }

        // Cast without a range check; RegisterCommonQualitySetting's 1–4 clamp is what bounds the
        // final value.
        return (QS_MSAA)(CurDeviceInfo.detail_render_qs.quality_setting_qs.quality_msaa);
    }

    public int shader_global_lod_qs()
    {
        // Render settings are the only source of the LOD; when they are missing the method returns
        // the -1 sentinel.
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
        {
            return -1;
        }

        return CurDeviceInfo.detail_render_qs.render_setting_qs.shader_global_lod_qs;
    }

    public PQualityLevel fog_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
        {
            // When render settings are missing, the fog level comes from the automatic
            // translation. For example, a Fastest auto level gives Slow_Off, which
            // RegisterCommonQualitySetting treats as fog off only if its underlying value is 0.
            return GetAutoQualityLevelTranslate();
        }

        return (PQualityLevel)(CurDeviceInfo.detail_render_qs.render_setting_qs.fog_qs);
    }

    public PQualityLevel reflection_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
        {
            // Uses the same fallback rule as fog_qs; the configured int is otherwise cast to
            // PQualityLevel unchecked.
            return GetAutoQualityLevelTranslate();
        }

        return (PQualityLevel)(CurDeviceInfo.detail_render_qs.render_setting_qs.reflection_qs);
    }

    public PQualityLevel dynamic_light_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
        {
            return GetAutoQualityLevelTranslate();
        }

        return (PQualityLevel)(CurDeviceInfo.detail_render_qs.render_setting_qs.dynamic_light_qs);
    }

    public PQualityLevel late_effect_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.render_setting_qs == null)
        {
            return GetAutoQualityLevelTranslate();
        }

        return (PQualityLevel)(CurDeviceInfo.detail_render_qs.render_setting_qs.late_effect_qs);
    }

    public string light_cull_layers()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.culllayer_setting_qs == null)
        {
            // null means "no change" to RegisterCullLayers, which skips the pass for a null list.
            return null;
        }

        // The raw comma-separated string is returned as stored, with no trimming or splitting
        // here.
        return CurDeviceInfo.detail_render_qs.culllayer_setting_qs.light_cull_layers;
    }

    public string camera_cull_layers()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.culllayer_setting_qs == null)
        {
            return null;
        }

        return CurDeviceInfo.detail_render_qs.culllayer_setting_qs.camera_cull_layers;
    }

    public string light_not_cull_layers()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.culllayer_setting_qs == null)
        {
            return null;
        }

        return CurDeviceInfo.detail_render_qs.culllayer_setting_qs.light_not_cull_layers;
    }

    public string camera_not_cull_layers()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.culllayer_setting_qs == null)
        {
            return null;
        }

        return CurDeviceInfo.detail_render_qs.culllayer_setting_qs.camera_not_cull_layers;
    }

    public PQualityLevel tex_merge_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.other_setting_qs == null)
        {
            // When the other-settings block is missing, the automatic translation is used, the
            // same as for the render levels.
            return GetAutoQualityLevelTranslate();
        }

        return (PQualityLevel)(CurDeviceInfo.detail_render_qs.other_setting_qs.tex_merge_qs);
    }

    public PQualityLevel mesh_baker_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.other_setting_qs == null)
        {
            return GetAutoQualityLevelTranslate();
        }

        return (PQualityLevel)(CurDeviceInfo.detail_render_qs.other_setting_qs.mesh_baker_qs);
    }

    public PQualityLevel script_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.other_setting_qs == null)
        {
            // This value drives RegisterRenderScriptLevel. Without configuration it follows the
            // automatic translation: for example, a Good auto level gives Mid, so any script
            // registered above Mid is disabled.
            return GetAutoQualityLevelTranslate();
        }

        return (PQualityLevel)(CurDeviceInfo.detail_render_qs.other_setting_qs.script_qs);
    }

    private ParticalQualityDetail scene_particale_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.particale_setting_qs == null)
        {
            // A null return makes RegisterParticleLevel do nothing for scene particles.
            return null;
        }

        return CurDeviceInfo.detail_render_qs.particale_setting_qs.scene_particale_qs;
    }

    private ParticalQualityDetail skill_partical_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_render_qs == null || CurDeviceInfo.detail_render_qs.particale_setting_qs == null)
        {
            return null;
        }

        return CurDeviceInfo.detail_render_qs.particale_setting_qs.skill_partical_qs;
    }

    private PQualityLevel scene_d_memory_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
        {
            // The automatic memory level is returned as it is, while configured values below go
            // through GetUsedMemoryLvl.
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.scene_d_memory_qs);
        // The configured int is cast to PQualityLevel and then passed through GetUsedMemoryLvl;
        // this getter does not decide the final level itself.
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel uitex_memory_q()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.uitex_memory_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel partical_memory_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.partical_memory_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel character_memory_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.character_memory_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel other_memory_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.other_memory_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel lightmap_memory_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.lightmap_memory_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel bg_audio_mem_qs()
    {
        // The audio getters need one more link, audio_memory_qs, in addition to the memory info;
        // if it is missing they fall back to AutoChooseMemoryLevel.
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.bg_audio_mem_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel ui_audio_mem_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.ui_audio_mem_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel skill_audio_mem_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.skill_audio_mem_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel voice_audio_mem_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.voice_audio_mem_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel scene_audio_mem_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.scene_audio_mem_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel special_audio_mem_qs()
    {
        if (CurDeviceInfo == null || CurDeviceInfo.detail_memory_qs == null || CurDeviceInfo.detail_memory_qs.memory_qs_info == null || CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs == null)
        {
            return App.DataMgr.QualitySettingData.AutoChooseMemoryLevel();
        }

        PQualityLevel lvl = (PQualityLevel)(CurDeviceInfo.detail_memory_qs.memory_qs_info.audio_memory_qs.special_audio_mem_qs);
        return App.DataMgr.QualitySettingData.GetUsedMemoryLvl(lvl);
    }

    private PQualityLevel GetAutoQualityLevelTranslate()
    {
        // Maps Unity's automatically chosen QualityLevel onto the four PQualityLevel tiers.
        UnityEngine.QualityLevel qualityLvl = App.DataMgr.QualitySettingData.AutoChooseQualityLevel();
        if (qualityLvl == UnityEngine.QualityLevel.Fastest)
        {
            // Fastest becomes Slow_Off.
            return PQualityLevel.Slow_Off;
        }
        else if (qualityLvl == UnityEngine.QualityLevel.Simple || qualityLvl == UnityEngine.QualityLevel.Fast)
        {
            // Simple is grouped with Fast here, although the MSAA fallback groups Simple with
            // Good.
            return PQualityLevel.Low_Default;
        }
        else if (qualityLvl == UnityEngine.QualityLevel.Beautiful || qualityLvl == UnityEngine.QualityLevel.Fantastic)
        {
            // Beautiful and Fantastic become High.
            return PQualityLevel.High;
        }
        else
        {
            // Good, and any value not listed above, becomes Mid.
            return PQualityLevel.Mid;
        }
    }
}
