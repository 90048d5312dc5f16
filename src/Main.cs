/*
 * Unity entry point that survives scene loads and passes lifecycle events on to the App singleton.
 * Awake creates and starts App, and each call into App is wrapped so an exception is logged
 * instead of escaping. Update and LateUpdate do nothing until App exists, and quit the application
 * once App.Exit is set. Update also limits the frame rate by sleeping the main thread for the rest
 * of a frame of about 16.67 ms.
 */
using System;
using System.Diagnostics;

using System.Threading;
using Horizon.DataStructureOpenSource;
using Horizon.Resource;
using UnityEngine;
using Debug = UnityEngine.Debug;


using Horizon.Loader;
using Horizon.Pool;
using DorvaRo;



public class Main : MonoBehaviour
{
    private long lastTick = 0;
    
    private long interval = 0;
    
    [HideInInspector]
    public GameObject Text;
    
    private bool isUpdate;
    
    private void Awake()
    {
        // InitPlatform runs first so the object is kept across scenes before App starts. An
        // exception anywhere here skips the remaining startup steps and is only logged.
        try
        {
            InitPlatform();
            App.Create();
            App.Instance.Main = this;
            App.Instance.Start();
            
        }
        catch (Exception e)
        {
            Debug.Log("app start exception: " + e.Message + " " + e.StackTrace);
        }
    }
    
    private void OnDestroy()
    {
        try
        {
            App.Destroy();
        }
        catch (Exception e)
        {
            Debug.Log("app destroy exception: " + e.Message + " " + e.StackTrace);
        }
    }
    
    private void OnApplicationQuit()
    {
        try
        {
            App.AppQuit();
        }
        catch (Exception e)
        {
            Debug.Log("app quit exception: " + e.Message + " " + e.StackTrace);
        }
    }
    
    private void Update()
    {
        if (!isUpdate)
        {
            isUpdate = true;
        }
        
        try
        {
            // Null until App.Create in Awake succeeds; until then the frame does nothing,
            // including the frame-rate sleep.
            if (App.Instance == null)
            {
                return;
            }
            
            if (App.Exit)
            {
                // Application.Quit does not end the current frame, so the return stops App from
                // updating once exit has been requested.
                Application.Quit();
                return;
            }
            
            UpdateTick();
            App.Instance.Update();
        }
        catch (Exception e)
        {
            DorvaRo.Logger.LogException(e);
        }
    }
    
    private void LateUpdate()
    {
        try
        {
            if (App.Instance == null)
            {
                return;
            }
            
            if (App.Exit)
            {
                Application.Quit();
                return;
            }
            if (Text!=null)
            {
                // When a Text object is assigned, the App log text is shown on it every frame; the
                // object needs a TextMesh component.
                Text.GetComponent<TextMesh>().text =  App.Instance.Logs;
            }
            App.Instance.LateUpdate();
        }
        catch (Exception e)
        {
            DorvaRo.Logger.LogException(e);
        }
    }
    
    private void OnLevelWasLoaded() {
        try {
            if (App.Instance == null) {
                return;
            }
            
            YieldInstruction waitForEndOfFameInstruction = new WaitForEndOfFrame();
            App.Instance.OnLevelWasLoaded();
        } catch (Exception e) {
            DorvaRo.Logger.LogException(e);
        }
    }
    
    private void InitPlatform()
    {
        DontDestroyOnLoad(gameObject);
    }
    
    /// <summary>
    /// Measures the time since the previous call in DateTime ticks and sleeps away what is left of
    /// a 60 fps frame. If SysUtil.TickToMilliSec gives 10 for the interval, the sleep is 6 ms. On
    /// the first call lastTick is 0, so the interval is huge and there is no sleep.
    /// </summary>
    private void UpdateTick() 
    {
        long tick = DateTime.Now.Ticks;
        interval = tick - lastTick;
        lastTick = tick;
        
        // The cast truncates, so 6.67 becomes 6; an interval at or above the budget gives zero or
        // less and skips the sleep.
        int sleepMilliSec = (int)(16.666666f - SysUtil.TickToMilliSec(interval));
        
        if (sleepMilliSec > 0) {
            Thread.Sleep(sleepMilliSec);
        }
    }
    
    private void DrawVersion()
    {
       
    }
    
    /// <summary>
    /// When SysDef.showSysInfo is set, draws red labels at the top right showing fps, graphics
    /// memory and system memory, then restores the previous GUI color.
    /// </summary>
    private void DrawFps()
    {
        if (SysDef.showSysInfo)
        {
            Color color = GUI.color;
            
            GUI.color = Color.red;
            
            // interval is 0 until UpdateTick has run, so "infinity" is shown then instead of a
            // computed value.
            if (interval > 0)
            {
                GUI.Label(new Rect(Screen.width - 64, 32, 64, 24), 
                    "fps: " + SysUtil.MilliSecToFps(SysUtil.TickToMilliSec(interval)));
            }
            else
            {
                GUI.Label(new Rect(Screen.width - 64, 32, 128, 24),
                    "fps: infinity");
            }
            
           

            GUI.Label(new Rect(Screen.width - 64, 64, 64, 24), "vm: "+SystemInfo.graphicsMemorySize);
            GUI.Label(new Rect(Screen.width - 64, 96, 64, 24), "sm: " +SystemInfo.systemMemorySize);

            GUI.color = color;
        }
    }
    
    private void DrawResSnapshot()
    {
        if (App.Instance == null)
        {
            return;
        }
        
       
    }
    /// <summary>
    /// 当玩家按home键时候，是App paused 而不是Quit。
    /// </summary>
    /// <param name="isPause"></param>
    public void OnApplicationPause(bool isPause)
    {
        // A pause can arrive before App exists, so it is forwarded only once App.Instance is set.
        if (App.Instance != null)
        {
            App.Instance.OnApplicationPause(isPause);
        }
    }
}
