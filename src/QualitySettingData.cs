using System;
using System.Collections.Generic;
using UnityEngine;
using NativeLib.Core;

public class QualitySettingData  {
    QualitySettingDB _qualitySettingDB;
    public QualitySettingDB QualitySettingDB
    {
        get { return _qualitySettingDB; }
    }

    private Dictionary<string, DeviceQualityInfo> _DeviceQualityDict       = new Dictionary<string, DeviceQualityInfo>();
    private Dictionary<string, DeviceMemoryQualityDetail> _MemoryQsDefaultDict = new Dictionary<string, DeviceMemoryQualityDetail>();
    private Dictionary<string, DeviceRenderQualityDetail> _RenderQsDefaultDict = new Dictionary<string, DeviceRenderQualityDetail>();
    public  DeviceQualityInfo                             _curDeviceInfo       = null;

    public Dictionary<string, DeviceQualityInfo> DeviceQualityDict
    {
        get { return _DeviceQualityDict; }
    }
    public Dictionary<string, DeviceMemoryQualityDetail> MemoryQsDefaultDict
    {
        get { return _MemoryQsDefaultDict; }
    }
    public Dictionary<string, DeviceRenderQualityDetail> RenderQsDefaultDict
    {
        get { return _RenderQsDefaultDict; }
    }
    public void Init() {
        _qualitySettingDB = new QualitySettingDB(_DeviceQualityDict, _MemoryQsDefaultDict, _RenderQsDefaultDict);
        _qualitySettingDB.InitData();

        GetCurrentDeviceInfo();

        SmartConsoleRegister();
    }

    public void GetCurrentDeviceInfo()
    {
        string deviceModel = SystemInfo.deviceModel;
        if (_DeviceQualityDict.ContainsKey(deviceModel))
        {
            _curDeviceInfo = _DeviceQualityDict[deviceModel];
            if (_curDeviceInfo.detail_memory_qs == null && _curDeviceInfo.memory_qs_name != null)
            {
                if (_MemoryQsDefaultDict.ContainsKey(_curDeviceInfo.memory_qs_name))
                {
                    _curDeviceInfo.detail_memory_qs = _MemoryQsDefaultDict[_curDeviceInfo.memory_qs_name];
                }
            }
            if (_curDeviceInfo.detail_render_qs == null && _curDeviceInfo.render_qs_name != null)
            {
                if (_RenderQsDefaultDict.ContainsKey(_curDeviceInfo.render_qs_name))
                {
                    _curDeviceInfo.detail_render_qs = _RenderQsDefaultDict[_curDeviceInfo.render_qs_name];
                }
            }
        }

        if( _curDeviceInfo == null )
        {
            _curDeviceInfo = new DeviceQualityInfo();
            _curDeviceInfo.detailName = SystemInfo.deviceModel;
            _curDeviceInfo.deviceName = SystemInfo.deviceModel;

            // 设备没在列表里，按默认质量设定
            SetMemoryDefault(ref _curDeviceInfo.detail_memory_qs);
            SetRenderDefault(ref _curDeviceInfo.detail_render_qs);
        }
    }


    public void SetMemoryDefault(ref DeviceMemoryQualityDetail memorySetting)
    {
        PQualityLevel lvl = AutoChooseMemoryLevel();
        string str = lvl.ToString();
        if( _MemoryQsDefaultDict.ContainsKey(str) )
        {
            memorySetting = _MemoryQsDefaultDict[str];
        }
    }

    public void SetRenderDefault(ref DeviceRenderQualityDetail renderSetting)
    {
        QualityLevel lvl = AutoChooseQualityLevel();
        int value = Convert.ToInt32(lvl);
        PQualityLevel pLvl = (PQualityLevel)value;
        if (value > (int)PQualityLevel.High)
        {
            pLvl = PQualityLevel.High;
        }
        string str = pLvl.ToString();
        if (_RenderQsDefaultDict.ContainsKey(str))
        {
            renderSetting = _RenderQsDefaultDict[str];
        }
    }

    public PQualityLevel AutoChooseMemoryLevel()
    {
        PQualityLevel lvl = PQualityLevel.High;

        if (SystemInfo.systemMemorySize < 400)
            lvl = PQualityLevel.Low_Default;
        else if (SystemInfo.systemMemorySize < 800)
            lvl = PQualityLevel.Mid;

        return lvl;
    }

    public QualityLevel AutoChooseQualityLevel()
    {
        // if system memory less than 400M, we use fastest quality in unity mode
        if (SystemInfo.systemMemorySize < 400)
            return QualityLevel.Fastest;

        int shaderLevel = SystemInfo.graphicsShaderLevel;
        int pixelFillrate = SystemInfo.graphicsPixelFillrate;

        int graphicsMemorySize = SystemInfo.graphicsMemorySize;
        int processorCount = SystemInfo.processorCount;
        if (pixelFillrate < 0)
        {
            // shader level lower than 2 is DX8, it can't execute post-process
            if (shaderLevel < 10)
                pixelFillrate = 1000;
            else if (shaderLevel < 20)
                pixelFillrate = 1300;
            else if (shaderLevel < 30)
                pixelFillrate = 2000;
            else
                pixelFillrate = 3000;           // up to fantasic grade

#if !UNITY_3_5
            if (processorCount >= 6)
                pixelFillrate *= 3;
            else if (processorCount >= 3)
                pixelFillrate *= 2;

            if (graphicsMemorySize >= 512)
                pixelFillrate *= 2;
            else if (graphicsMemorySize <= 128)
                pixelFillrate /= 2;
#endif
        }

        // get resolution
        float width = Screen.width;
        float height = Screen.height;

        float fillratePerPixel = (width * height + 120000) * 0.00003f;
        float[] levelTable = { 5, 30, 80, 130, 200, 320 };

        QualityLevel level ;

        for (level = QualityLevel.Fastest; level < QualityLevel.Fantastic; level++)
        {
            if (pixelFillrate <= fillratePerPixel * levelTable[(int)level + 1])
                break;
        }

        return level;

    }

    public PQualityLevel GetUsedMemoryLvl( PQualityLevel cur )
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (SystemInfo.systemMemorySize < 550 && NativePlatform.MemoryUsage() > 150)
            {
                cur = PQualityLevel.Slow_Off;
            }
            else if (SystemInfo.systemMemorySize < 550 && NativePlatform.MemoryUsage() > 125 && cur != PQualityLevel.Slow_Off)
            {
                cur = PQualityLevel.Low_Default;
            } 
        }
        return cur;
    }

    public void SetContent()
    {
    }

    void SmartConsoleRegister()
    {

    }

    public void ChangeQualityLevel(string lvl)
    {
        // 切换画质的指令 形式为 quality_level 0
        string[] s = lvl.Split(' ');
        if( s.Length > 1)
        {
            int level = int.Parse(s[1]);
            UnityEngine.QualitySettings.SetQualityLevel(level);
        }
    }
}
