/*
 * Reports loading progress as a fraction that rises by an equal step for each loaded entity.
 * Setting totalCount fixes the step at 1/totalCount and marks the scene as initializing. Each
 * GetPercent call then advances one step; once the count reaches totalCount, the counter resets
 * and IsInitScene is cleared. Near 100% it asks App.SceneMgr to create the scene camera, provided
 * an object named StartCameraPathInfo exists.
 */
using UnityEngine;

namespace DorvaRo
{
    public class LoadingPercentMgr
    {
        #region 初始化
        public bool IsInitScene = true;
        private int _totalCount;

        private float perEntityPercent;

        private int index;

        private GameObject _cameraPathGO;

        #endregion

        #region 一般方法
        public int totalCount
        {
            set
            {
                _totalCount = value;
                // A zero count leaves both the previous step and IsInitScene unchanged.
                if (_totalCount != 0)
                {
                    // A totalCount of 4 gives a step of 0.25, so successive GetPercent calls
                    // return 0.25, 0.5, 0.75 and 1.0.
                    perEntityPercent = 1.0f / _totalCount;
                     IsInitScene = true;
                }
            }
            get
            {
                return _totalCount;
            }
        }

        /// <summary>
        /// 获取加载进度百分比
        /// </summary>
        /// <returns></returns>
        public float GetPercent()
        {
            index++;
            float percent = perEntityPercent * index;

            if (index >= _totalCount)
            {
                // The reset lets the next load begin from zero. The camera check below still uses
                // the percent computed before the reset.
                index = 0;
                IsInitScene = false;
            }

            // Compares with 0.999 rather than 1 to allow for float rounding in step times index.
            if (percent >= 0.999f)
            {
                // The lookup result is cached once found. GameObject.Find only finds active
                // objects, so a miss is retried on the next call.
                if (_cameraPathGO == null)
                {
                    _cameraPathGO = GameObject.Find("StartCameraPathInfo");
                }
                if (_cameraPathGO != null)
                {
                    App.SceneMgr.CreateSceneCamera();
                }
            }
            return percent;
        }

        void OnFingerTapCallback(int fingerIndex, Vector2 fingerPos, int tapCount)
        {
            if (tapCount == 2)
            {
                StopCameraPath();
            }
        }

        void StopCameraPath()
        {
        }

        void StoppedEvent()
        {
        }

        void FinishedEvent()
        {
        }
        #endregion
    }
}
