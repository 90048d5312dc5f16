/*
 * Stands in for a real player in the Unity editor. Nothing is loaded; Play runs a timed coroutine
 * instead. One second in, it raises the first-frame callback. At two seconds it raises the
 * subtitle callback and shows a Resources texture named "1" on the current screen at 1024x512. At
 * three seconds it moves the reported position to 2000. Duration, quality list, stream JSON and
 * subtitle list are fixed values. Seek only stores the position and raises the seek-complete
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AlvoMex
{
	 /// <summary>
    /// EditorPlayer for BraneTro
    /// </summary>
    public class BFEditorPlayer : IBPlayer
    {
		public BFEditorPlayer()
		{
		}
        // Use this for initialization
        void Awake()
        {
            
        }
		
		protected override void CreatePlayer()
		{
		}

        public override void DestoryPlayer()
        {
        }

        /// <summary>
        /// base.Play is not called, so CurrentState, IsAutoStart and the first-frame flag keep
        /// their earlier values. Because nothing here sets the first-frame flag, IsPlaying stays
        /// false.
        /// </summary>
        public override void Play(string path, int startTime, bool rootDict = true,bool isAutoStart = true)
        {
			TestLoad();
            StartCoroutine(DelayStart());
        }
		
		void TestLoad()
		{
		}

        IEnumerator DelayStart()
        {
            yield return new WaitForSeconds(1);

            if (OnVideoFirstFrameReadyCallBack != null)
            {
                OnVideoFirstFrameReadyCallBack();
            }
            
			yield return new WaitForSeconds(1);
			if(OnSubtitleCallBack != null)
			{
				OnSubtitleCallBack ();
			}
			
			Texture2D tex = Resources.Load("1") as Texture2D;
			BFScreenManager.CurrentScreen.SetTexture(tex);
            BFScreenManager.CurrentScreen.Resize(1024, 512);

			yield return new WaitForSeconds(1);
			curSeekPos = 2000;
        }

		int curSeekPos = 0;

		public override string GetVideoDetialInfo()
		{
			string s = "{\"streams\":[" +
			"{\"index\":\"1\",\"handler_name\":\"SoundHandler\"}," +
			"{\"index\":\"2\",\"handler_name\":\"default\"}," +
			"{\"index\":\"3\",\"handler_name\":\",TESTTESTTEST,TESTTESTTESTTEST,TEST\"}," +
			"{\"index\":\"4\",\"handler_name\":\"SoundHandler\"}," +
			"{\"index\":\"5\",\"handler_name\":\"ch\"}]}";
			return s;
		}

		public override void InitSubTitle()
		{
			base.InitSubTitle();
			
			// The shared list is cleared and refilled with four named entries, each with an empty
			// path.
			List<SubTitleUtils.SubTitleData> list = SubTitleUtils.Instance.GetSubTitleList();
			list.Clear();
			for(int i = 0; i < 4; i++)
			{
				SubTitleUtils.SubTitleData d = new SubTitleUtils.SubTitleData();
				d.name = "字幕" + i;
				d.path = string.Empty;
				list.Add(d);
			}
		}
		
		public override int[] GetSliceQualitys(){
			int[] result = null;
			result = new int[]{1400000,2500000};
			return result;
		}

		public override void SetSliceQuality(int quality){
			Debug.Log(">SetSliceQuality : " + quality);
		}

		public override void setHeadPosition3DAudio(float[] head_pose){
			for(int index = 0;index < head_pose.Length;index++){
				Debug.Log(">audio pose: " + head_pose[index]);
			}
		}

		public override void Init3DAudio(){
			Debug.Log(">audio Init3DAudio: ");
		}

        public override void Pause()
        {
        }

        public override void Resume()
        {
        }

		public override void Stop()
		{
		}

		public override int GetDuration()
		{
			return 1000000;
		}
		
		public override int GetSeekPosition()
		{
			return curSeekPos;
		}

		public override void Seek(int iSeek)
		{
			curSeekPos = iSeek;
			if (OnSeekComplateCallBack != null)
			{
				OnSeekComplateCallBack();
			}
		}
				
	}
}
