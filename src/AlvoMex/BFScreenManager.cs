/*
 * Keeps one scene-level BFScreenManager, found in the scene or created on first access, and owns
 * the single current screen. CreateScreen destroys the previous screen, adds the requested
 * IBFScreen component on a new child object and passes the old rotation on to it.
 */
using System;
using UnityEngine;

namespace AlvoMex{
	public class BFScreenManager : MonoBehaviour
	{
		
		// singleton
		private static BFScreenManager _Instance;
		public static BFScreenManager Instance
		{
			get{
				if(_Instance == null)
				{
					_Instance = GameObject.FindObjectOfType(typeof(BFScreenManager)) as BFScreenManager;
					
					if(_Instance == null)
					{
						GameObject bFScreenManager = new GameObject("BFScreenManager");
						bFScreenManager.transform.parent = null;
						bFScreenManager.transform.localPosition = Vector3.zero;
						bFScreenManager.transform.localRotation = Quaternion.identity;
						bFScreenManager.transform.localScale = Vector3.one;
						_Instance = bFScreenManager.AddComponent<BFScreenManager>();
					}
				}
				return _Instance;
			}
		}
		
		public static IBFScreen CurrentScreen{
			get{
				return BFScreenManager.Instance._CurrentScreen;
			}
		}
		private IBFScreen _CurrentScreen{get;set;}
		
		
		/// <summary>
		/// If type does not yield an IBFScreen component, the error is logged, null is returned and
		/// _CurrentScreen stays null, because the old screen was already destroyed.
		/// </summary>
		public virtual IBFScreen CreateScreen(Type type)
		{            
			Texture tex = null;
			int width = 1920;
    		int height = 1080;
            // These are the defaults when no screen exists yet; of these values only the rotation
            // is handed to the new screen.
            int _ScreenRotator = 0;
			if(_CurrentScreen != null)
			{
				tex = _CurrentScreen.TextureInstance;
				width = _CurrentScreen.ScreenWidth;
				height = _CurrentScreen.ScreenHeight;
                _ScreenRotator = _CurrentScreen.GetScreenRotator();
				_CurrentScreen.DestroySelf();
				_CurrentScreen = null;
			}
			
			GameObject newObj = new GameObject("Screen");
			newObj.transform.parent = this.transform;
			newObj.transform.localScale = Vector3.one;
			newObj.transform.localRotation = Quaternion.identity;
			newObj.transform.localPosition = Vector3.zero;
			_CurrentScreen = newObj.AddComponent(type) as IBFScreen;
			if(_CurrentScreen == null)
			{
				BraneTroCommon.LogError("Error ScreenType " + type);
				return null;
			}
            _CurrentScreen.FlipByAngle(_ScreenRotator);//解决首帧之前按照90旋转

			return _CurrentScreen;
		}
	}
}
