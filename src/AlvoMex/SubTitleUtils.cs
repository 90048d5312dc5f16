/*
 * Keeps one shared list of subtitle choices for the current video and drives Android player
 * objects through JNI calls to show one of them. parseSubtitle resets the list to a single
 * placeholder at position 0 and appends the tracks embedded in the stream. addSubtitlePlug then
 * records where those tracks end and appends matching subtitle files from the movie's folder. The
 * set methods take a list position, clear whatever is shown, and either select an embedded track
 * or load an external file, depending on which side of that boundary the position falls;
 * getSubTitleText then polls the player for the current text.
 */
using AlvoMex;
using System.Collections.Generic;
using UnityEngine;

namespace AlvoMex
{
	public class SubTitleUtils
    {
		private const string EXTENSION_SRT = "srt";
		private const string EXTENSION_SSA = "ssa";
		private const string EXTENSION_ASS = "ass";
		/// <summary>
		/// Set when a valid position is selected and cleared on each parse; it gates the player
		/// polling in getSubTitleText.
		/// </summary>
		private bool hasSubTitle = false;
		private List<SubTitleData> subTitleList = new List<SubTitleData>();
        /// <summary>
        /// Position of the first external-file entry, or -1 until addSubtitlePlug runs on a
        /// non-empty list. Example: the placeholder plus two embedded tracks gives 3, so positions
        /// 1–2 are embedded and 3 onward are external.
        /// </summary>
        private int subtitlePlugIndex = -1;
        public class SubTitleData
        {
            public string name;
            public string path;
        }
        /// <summary>
        /// Created lazily on first access, so every caller shares one list and one selection state.
        /// </summary>
        private static SubTitleUtils _Instance;
        public static SubTitleUtils Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SubTitleUtils();
                }
                return _Instance;
            }
        }
        public List<SubTitleData> GetSubTitleList()
        {
            return this.subTitleList;
        }
        /// <summary>
        /// object PlayerCore.CallFunc(300001) 返回的内容
        /// </summary>
        public void parseSubtitle(object extra)
        {
            // The reset happens before any input check, so null, blank or "NULL" input still
            // leaves just the placeholder entry.
            addSubTitleNo();
            if (extra == null)
            {
                return;
            }
            string info = extra.ToString();
            if (info == null)
            {
                return;
            }
            info = info.Trim();
            if (info.Length <= 0 || info.Equals("NULL"))
            {
                return;
            }
            try
            {
                // Expects an object whose "Subtitle" key holds an array of objects with "names"
                // and "language"; any exception here or in the loop is caught below, and entries
                // added before it stay in the list.
                LitJson.JsonData jdata = LitJson.JsonMapper.ToObject(info);
                if (jdata.Count == 0)
                {
                    return;
                }
                LitJson.JsonData subtitlelist = jdata["Subtitle"];
                BraneTroCommon.Log(info);
                if (subtitlelist.IsArray)
                {
                    for (int i = 0; i < subtitlelist.Count; ++i)
                    {
                        LitJson.JsonData sub = subtitlelist[i];
                        string name;
                        string path = sub["names"].ToString();
                        string language = sub["language"].ToString();
                        // The label falls back from names to language to the track's zero-based
                        // array position, so a third track with both empty is named "2".
                        if (path.Length > 0)
                        {
                            name = path;
                        }
                        else if (language.Length > 0)
                        {
                            name = language;
                        }
                        else
                        {
                            name = i.ToString();
                        }
                        SubTitleData tdata = new SubTitleData();
                        tdata.name = name;
                        tdata.path = path;
                        subTitleList.Add(tdata);
                    }
                }

            }
            catch (System.Exception e)
            {
                BraneTroCommon.Log(e.ToString());
            }
        }
        public void addSubtitlePlug(string moviePath)
        {
            // Records the boundary only on the first call after a parse, and before the path
            // checks, so it is set even for network movies; repeated calls keep that first value.
            if (this.subtitlePlugIndex == -1 && this.subTitleList.Count > 0)
            {
                this.subtitlePlugIndex = this.subTitleList.Count;
            }
            // Empty paths and paths with these stream prefixes have no local folder to scan.
            if (moviePath.Length <= 0 || moviePath.StartsWith("http://") || moviePath.StartsWith("qstp://") || moviePath.StartsWith("rstp://"))
            {
                return;
            }
            BraneTroCommon.Log("moviePath " + moviePath);
            System.IO.FileInfo file = new System.IO.FileInfo(moviePath);
            string rootName = file.DirectoryName;
            string fileName = file.Name;

            BraneTroCommon.Log(" rootName " + rootName + "  fileName " + fileName);

            // Strips only the last extension: "movie.en.mkv" becomes "movie.en", and a name whose
            // only dot is its first character is kept whole.
            int extesion = fileName.LastIndexOf(".");
            if (extesion > 0)
            {
                fileName = fileName.Remove(extesion);//截取文件名
            }
            BraneTroCommon.Log("SubTitleUtils---" + "fileName:" + fileName + "---extensionName:" + rootName);
            if (!file.Exists)
            {
                BraneTroCommon.Log("目录或文件不存在");
                return;
            }
            // Lists only files directly in the movie's folder, not in subfolders.
            string[] subFiles = System.IO.Directory.GetFiles(rootName);
            foreach (string fileplug in subFiles)
            {
                //得到字幕
                if (fileplug.EndsWith(SubTitleUtils.EXTENSION_ASS) || fileplug.EndsWith(SubTitleUtils.EXTENSION_SRT) || fileplug.EndsWith(SubTitleUtils.EXTENSION_SSA))
                {

                    // Matches any file ending in one of the three suffixes (case-sensitive, no dot
                    // required) whose full path contains the base name, such as "movie.en.srt";
                    // the name and the path both store that full path.
                    if (fileplug.Contains(fileName))
                    {
                        SubTitleData tdata = new SubTitleData();
                        tdata.name = fileplug;
                        tdata.path = fileplug;
                        this.subTitleList.Add(tdata);
                    }
                }
            }
            BraneTroCommon.Log("subTitleList " + this.subTitleList.Count);
        }
        //停止显示字幕功能
        public void StopSubTitle(AndroidJavaObject PlayerCoreh)
        {
            // Leaves hasSubTitle as it is, so getSubTitleText keeps asking the player for text.
            PlayerCoreh.Call<int>("DisableSub", new object[] { 1, 0 });
        }
        //打开 PlayerCoreh 的字幕
        public void setHardSubTitleIndex(AndroidJavaObject PlayerCoreh, int subTitleIndex)
        {
            if (PlayerCoreh == null)
            {
                return;
            }
            // Disables first, so position 0 or a rejected position leaves no subtitle shown.
            PlayerCoreh.Call<int>("DisableSub", new object[] {1,0});
            BraneTroCommon.Log("setSubTitleIndex " + subTitleIndex + " subTitleList.Count " + this.subTitleList.Count);
            // Position 0 is the placeholder, so it and any out-of-range position stop here after
            // disabling.
            if (subTitleIndex <= 0 || subTitleIndex >= this.subTitleList.Count)
            {
                return;
            }
            this.hasSubTitle = true;
            SubTitleData subTitleData = this.subTitleList[subTitleIndex];
            // Positions before the boundary are embedded tracks, and subtracting one skips the
            // placeholder, so position 1 becomes track 0. While the boundary is still -1, every
            // valid position takes the external branch.
            if (subTitleIndex < this.subtitlePlugIndex)
            {
                subTitleIndex--;
                BraneTroCommon.Log("plugin");
            }
            else
            {
                BraneTroCommon.Log("outside");
                //打开外部字幕
                BraneTroCommon.Log("setSubTitleFilePath  subTitle " + subTitleData.path);
                // External entries are opened by their full file path.
                PlayerCoreh.Call<int>("OpenPlugSub", new object[] { subTitleData.path });
            }

        }
        public void setSubTitleIndex(AndroidJavaObject stormPlayer, int subTitleIndex)
        {
            if (stormPlayer == null)
            {
                return;
            }
            // Clears any current subtitle first, so a rejected index, or 0, leaves none showing.
            stormPlayer.Call("disableSub");
            stormPlayer.Call("setSubTitle", new object[] { false });
            BraneTroCommon.Log("setSubTitleIndex " + subTitleIndex + " subTitleList.Count " + this.subTitleList.Count);
            if (subTitleIndex <= 0 || subTitleIndex >= this.subTitleList.Count)
            {
                return;
            }
            this.hasSubTitle = true;
            SubTitleData subTitleData = this.subTitleList[subTitleIndex];
            // Same boundary rule as setHardSubTitleIndex, e.g. with boundary 3, position 2 selects
            // embedded track 1.
            if (subTitleIndex < this.subtitlePlugIndex)
            {
                subTitleIndex--;
                // The embedded track is chosen by its zero-based index, then display is enabled
                // with native rendering.
                stormPlayer.Call<bool>("setSubTitleIndex", new object[] { subTitleIndex });
                stormPlayer.Call("setSubTitle", new object[] { true });
                //native 播放器字幕渲染模式设置:0 native渲染(默认渲染模式,适合绝大部分字幕);1 java渲染(适合ass特殊效果字幕)
                stormPlayer.Call("setSubTitleType", new object[] { 0 });
                BraneTroCommon.Log("plugin");
            }
            else
            {
                // External files switch to Java rendering, set the player's index from what
                // getSubTitlePlugList returns for this list position, force-load the file path,
                // then enable display; each boolean result is only logged.
                BraneTroCommon.Log("outside");
                //native 播放器字幕渲染模式设置:0 native渲染(默认渲染模式,适合绝大部分字幕);1 java渲染(适合ass特殊效果字幕)

                stormPlayer.Call("setSubTitleType", new object[] { 1 });
                //使用外置字幕相关接口前,需重新设置字幕list索引
                bool istrue = stormPlayer.Call<bool>("setSubTitleIndex", new object[] { stormPlayer.Call<int>("getSubTitlePlugList", new object[] { subTitleIndex }) });
                BraneTroCommon.Log("setSubTitleIndex " + istrue.ToString());
                //强制加载本地字幕
                istrue = stormPlayer.Call<bool>("setSubTitleFilePath", new object[] { subTitleData.path });
                BraneTroCommon.Log("setSubTitleFilePath " + istrue.ToString() + " subTitle " + subTitleData.path);
                stormPlayer.Call("setSubTitle", new object[] { true });
            }

        }
        /// <summary>
        /// 设置外挂字幕
        /// PS:字幕是json格式有特殊效果 渲染要java端处理
        /// </summary>
        /// <param name="subTitlePath"></param>
        public void setSubTitlePath(AndroidJavaObject stormPlayer, string subTitlePath)
        {

        }
        public string getSubTitleText(AndroidJavaObject stormPlayer)
        {
            // Returns empty text until a valid position has been selected since the last parse, or
            // while the player reports no subtitle.
            if (hasSubTitle)
            {
                bool istrue = stormPlayer.Call<bool>("hasSubTitle", new object[] { });
                if (istrue)
                {
                    return stormPlayer.Call<string>("readSubInfo");
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Position 0 always holds this placeholder, which is why both selectors treat 0 as no
        /// subtitle; it also resets the boundary and the selection flag.
        /// </summary>
        private void addSubTitleNo()
        {
            this.subtitlePlugIndex = -1;
            this.hasSubTitle = false;
            string stringNO = "无字幕";
            this.subTitleList.Clear();
            SubTitleData tdata = new SubTitleData();
            tdata.name = stringNO;
            tdata.path = stringNO;
            this.subTitleList.Add(tdata);
        }

    }
}
