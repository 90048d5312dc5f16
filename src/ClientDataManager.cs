/*
 * Holds the client's shared data: player and login info, stage data and quality settings. Init is
 * a coroutine that creates StageData and QualitySettingData and initializes each one, so their
 * getters return null until it has run. InitBeforeEnter only yields once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 客户端数据的总管
public class ClientDataManager {

    /// <summary>
    /// 玩家信息
    /// </summary>
    PlayerInfo playerInfo;
    public PlayerInfo PlayerInfo
    {
        get;
        set;
    }

    /// <summary>
    /// 登入信息
    /// </summary>
    public LoginInfo loginInfo;

    /// <summary>
    /// 关卡数据
    /// </summary>
    StageData _stageData;
		   
	
    /// <summary>
    /// Returns null until Init has run.
    /// </summary>
    public StageData StageData{
		get { return _stageData; }
	}

    /// <summary>
    /// 画面质量设定数据
    /// </summary>
    QualitySettingData _qualitySettingData;
    public QualitySettingData QualitySettingData
    {
        get { return _qualitySettingData; }
    }

    // Awake方法中的其他操作
    public IEnumerator InitBeforeEnter()
    {
        yield return null;
    }

    // 数据的初始化  Start方法中的其他操作
    public IEnumerator Init()
    {
		//初始化关卡数据
		_stageData = new StageData();
		_stageData.Init();

        _qualitySettingData = new QualitySettingData();
        _qualitySettingData.Init();
        // SetContent runs only after Init has picked the current device's quality info.
        _qualitySettingData.SetContent();

        // Yields one frame, so the calling coroutine resumes after all the data is built.
        yield return null;
    }
}
