using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The quality table, Resources/Config/DeviceQualitySetting (a DeviceInfo): the devices that have
/// settings of their own, by model name, and the default memory and render settings, by level
/// name. InitData fills the dictionaries it was made with.
/// </summary>
public class QualitySettingDB
{
    public const string TABLE_PATH = "Config/DeviceQualitySetting";

    private Dictionary<string, DeviceQualityInfo> _devices;
    private Dictionary<string, DeviceMemoryQualityDetail> _memoryDefaults;
    private Dictionary<string, DeviceRenderQualityDetail> _renderDefaults;

    public QualitySettingDB(Dictionary<string, DeviceQualityInfo> devices, Dictionary<string, DeviceMemoryQualityDetail> memoryDefaults, Dictionary<string, DeviceRenderQualityDetail> renderDefaults)
    {
        _devices = devices;
        _memoryDefaults = memoryDefaults;
        _renderDefaults = renderDefaults;
    }

    public void InitData()
    {
        DeviceInfo table = JsonReader.Deserialize<DeviceInfo>(Resources.Load<TextAsset>(TABLE_PATH).text);
        foreach (DeviceQualityInfo device in table.device)
        {
            _devices[device.deviceName] = device;
        }
        foreach (DeviceMemoryQualityDetail memory in table.default_memory_qs_detail)
        {
            _memoryDefaults[memory.memory_qs_name] = memory;
        }
        foreach (DeviceRenderQualityDetail render in table.default_render_qs_detail)
        {
            _renderDefaults[render.render_qs_name] = render;
        }
    }
}
