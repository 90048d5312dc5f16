/*
 * Loads stage data into a dictionary keyed by stage id. Init builds a StageDB around the
 * dictionary and calls its InitData. An exception from either step is logged, not rethrown, so
 * Init returns normally even when loading fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageData {
    private StageDB _stageDB;
    public StageDB StageDB
    {
        get { return _stageDB; }
    }

    private Dictionary<int, StageInfo> _stageDict = new Dictionary<int, StageInfo>();					    // 关卡字典（以ID为key）
    public Dictionary<int, StageInfo> StageDict{
        get { return _stageDict; } 
    }
    public void Init()
    {
        try
        {
            _stageDB = new StageDB(_stageDict);
            _stageDB.InitData();
        }catch(System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    public StageInfo GetStageInfo(int stageId)
    {
        return null;
    }
}
