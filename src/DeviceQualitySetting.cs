using JsonFx.Json;
using UnityEngine;
using DorvaRo;

//数据接口
#region 数据接口
/// <summary>
/// 单个应用设备信息集
/// </summary>
public class DeviceInfo
{
    /// <summary>
    /// 设备信息集合列表（打开应用程序时从系统读取设备集合列表信息，取出当前设备的默认值配置）
    /// </summary>
    public DeviceQualityInfo[] device = null;

    /// <summary>
    /// 默认渲染画质细节设定（当前设备未读取到记录时读取的默认渲染画质设定列表）
    /// </summary>
    public DeviceRenderQualityDetail[] default_render_qs_detail = null;

    /// <summary>
    /// 默认内存画质细节设定（当前设备未读取到记录时读取的默认内存画质设定列表）
    /// </summary>
    public DeviceMemoryQualityDetail[] default_memory_qs_detail = null;
}

/// <summary>
/// 设备画质设定信息
/// </summary>
public class DeviceQualityInfo
{
    /// <summary>
    /// 设备名
    /// </summary>
    public string deviceName = null;

    /// <summary>
    /// 画质偏好设定名
    /// </summary>
    public string detailName = null;

    /// <summary>
    /// 设定的内存偏好设定
    /// </summary>
    public string memory_qs_name = null;

    /// <summary>
    /// 设定的渲染偏好设定
    /// </summary>
    public string render_qs_name = null;

    /// <summary>
    /// 内存画质细节设定
    /// </summary>
    public DeviceMemoryQualityDetail detail_memory_qs = null;

    /// <summary>
    /// 渲染画质细节设定
    /// </summary>
    public DeviceRenderQualityDetail detail_render_qs = null;
}

/// <summary>
/// 内存优化细节
/// </summary>
[SerializeField]
public class DeviceMemoryQualityDetail
{
    /// <summary>
    /// 内存偏好设定名
    /// </summary>
    public string memory_qs_name = null;

    /// <summary>
    /// 内存配置信息
    /// </summary>
    public MemorySettingInfo memory_qs_info = null;
}

/// <summary>
/// 渲染画质细节设定
/// </summary>
[SerializeField]
public class DeviceRenderQualityDetail
{
    /// <summary>
    /// 渲染偏好设定名
    /// </summary>
    public string render_qs_name = null;

    /// <summary>
    /// 粒子画质设定
    /// </summary>
    public ParticaleSettingInfo particale_setting_qs = null;

    /// <summary>
    /// 设备画质设定
    /// </summary>
    public QualitySettingInfo quality_setting_qs = null;

    /// <summary>
    /// 设备渲染设定
    /// </summary>
    public RenderSettingInfo render_setting_qs = null;

    /// <summary>
    /// 其它方面的渲染设定
    /// </summary>
    public OtherQsSettingInfo other_setting_qs = null;

    /// <summary>
    /// 绘制层级设定
    /// </summary>
    public CullLayerSettingInfo culllayer_setting_qs = null;
}

/// <summary>
/// 音频设定信息
/// </summary>
public class AudioMemory
{
    /// <summary>
    /// 背景音乐
    /// </summary>
    public int bg_audio_mem_qs = 0;

    /// <summary>
    /// UI音效
    /// </summary>
    public int ui_audio_mem_qs = 0;

    /// <summary>
    /// 技能音效
    /// </summary>
    public int skill_audio_mem_qs = 0;

    /// <summary>
    /// 对话音效
    /// </summary>
    public int voice_audio_mem_qs = 0;

    /// <summary>
    /// 场景音效
    /// </summary>
    public int scene_audio_mem_qs = 0;

    /// <summary>
    /// 特殊音效
    /// </summary>
    public int special_audio_mem_qs = 0;
}

/// <summary>
/// 内存配置信息
/// </summary>
public class MemorySettingInfo
{
    /// <summary>
    /// 音频设定信息
    /// </summary>
    public AudioMemory audio_memory_qs = null;

    /// <summary>
    /// 场景画质等级
    /// </summary>
    public int scene_d_memory_qs = 0;

    /// <summary>
    /// 界面纹理画质等级
    /// </summary>
    public int uitex_memory_qs = 0;

    /// <summary>
    /// 粒子画质等级
    /// </summary>
    public int partical_memory_qs = 0;

    /// <summary>
    /// 角色画质等级
    /// </summary>
    public int character_memory_qs = 0;

    /// <summary>
    /// 其它画质等级
    /// </summary>
    public int other_memory_qs = 0;

    /// <summary>
    /// 光照图画质等级
    /// </summary>
    public int lightmap_memory_qs = 0;
}

/// <summary>
/// 粒子画质设定
/// </summary>
public class ParticaleSettingInfo
{
    /// <summary>
    /// 场景粒子画质设定
    /// </summary>
    public ParticalQualityDetail scene_particale_qs = null;
    /// <summary>
    /// 技能粒子画质设定
    /// </summary>
    public ParticalQualityDetail skill_partical_qs = null;
}

/// <summary>
/// 粒子画质设定细节
/// </summary>
public class ParticalQualityDetail
{
    /// <summary>
    /// 粒子显示数量控制
    /// </summary>
    public int partical_show_qs = 0;

    /// <summary>
    /// 最小粒子Velocitys大小（暂未启用）
    /// </summary>
    public float minSize = -1;

    /// <summary>
    /// 最大粒子Velocitys大小（暂未启用）
    /// </summary>
    public float maxSize = -1;

    /// <summary>
    /// 最小粒子发射器大小（暂未启用）
    /// </summary>
    public float minEmission = -1;

    /// <summary>
    /// 最大粒子发射器大小（暂未启用）
    /// </summary>
    public float maxEmission = -1;
}

/// <summary>
/// 设备画质设定信息
/// </summary>
public class QualitySettingInfo
{
    /// <summary>
    /// Quality等级设定
    /// </summary>
    public int quality_level = 0;

    /// <summary>
    /// 抗锯齿等级设定
    /// </summary>
    public int quality_msaa = 0;
}
/// <summary>
/// 设备渲染设定信息
/// </summary>
public class RenderSettingInfo
{
    /// <summary>
    /// 全局LOD设定
    /// </summary>
    public int shader_global_lod_qs = 0;

    /// <summary>
    /// 雾效设定
    /// </summary>
    public int fog_qs = 0;

    /// <summary>
    /// 反射设定
    /// </summary>
    public int reflection_qs = 0;

    /// <summary>
    /// 动态光照设定
    /// </summary>
    public int dynamic_light_qs = 0;

    /// <summary>
    /// Bloom设定
    /// </summary>
    public int bloom_qs = 0;

    /// <summary>
    /// 光照渲染设定
    /// </summary>
    public int late_effect_qs = 0;
}
/// <summary>
/// 设备绘制设定信息
/// </summary>
public class CullLayerSettingInfo
{
    /// <summary>
    /// 灯光忽略的Layers
    /// </summary>
    public string light_cull_layers = null;

    /// <summary>
    /// 摄像机忽略的Layers
    /// </summary>
    public string camera_cull_layers = null;

    /// <summary>
    /// 灯光强制渲染的Layers
    /// </summary>
    public string light_not_cull_layers = null;

    /// <summary>
    /// 摄像机强制渲染的Layers
    /// </summary>
    public string camera_not_cull_layers = null;
}
/// <summary>
/// 其它方面的设定
/// </summary>
public class OtherQsSettingInfo
{
    /// <summary>
    /// 脚本注册配置
    /// </summary>
    public int script_qs = 0;

    /// <summary>
    /// 静态场景合并画质等级
    /// </summary>
    public int tex_merge_qs = 0;

    /// <summary>
    /// 静态场景合并画质等级
    /// </summary>
    public int mesh_baker_qs = 0;
}
#endregion
