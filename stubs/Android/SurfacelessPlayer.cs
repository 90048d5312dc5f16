// Stands in for the device's video player object that PlayerWithoutSurfaceFactory makes: it
// reads the video's header (MediaFile), reports prepared, errors, subtitle tracks and the end to
// the program's listener, and plays by the clock. Hardware decoders (kinds 1 and 3) take only
// H.264 ("avc1"); the software decoder (kind 2) takes any codec.
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Android
{
    public class SurfacelessPlayer
    {
        /// <summary>
        /// Error numbers of the Android player: the file cannot be read, the codec is not taken.
        /// </summary>
        public const int MediaErrorUnknown = 1;
        public const int MediaErrorUnsupported = -1010;
        /// <summary>
        /// Info number that hands over the embedded subtitle tracks.
        /// </summary>
        public const int InfoSubtitleList = 1023;

        private readonly object _lock = new object();
        private readonly int _decoderKind;
        private readonly Stopwatch _clock = new Stopwatch();
        private AndroidJavaProxy _listener;
        private MediaFile _media;
        private string _path;
        private int _position;
        private bool _playing;
        private Timer _endTimer;
        private SubtitleFile _subtitle;
        private bool _subtitleOn;

        public SurfacelessPlayer(int decoderKind)
        {
            _decoderKind = decoderKind;
        }

        public IntPtr Surface { get; private set; }
        public string VideoId { get; private set; }
        public int AudioStream { get; private set; }
        public int HlsBandwidth { get; private set; }

        public void setListener(AndroidJavaProxy listener)
        {
            _listener = listener;
        }

        public void setVideoID(string id)
        {
            VideoId = id;
        }

        public void setSurface(IntPtr surface)
        {
            Surface = surface;
        }

        /// <summary>
        /// Starts reading the video at startTime; false for no path at all. The answer comes to
        /// the listener: onPrepared and the subtitle tracks, or onError.
        /// </summary>
        public bool setVideoPath(string path, int startTime)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            _path = path;
            _position = Math.Max(0, startTime);
            Task.Run(() => Prepare());
            return true;
        }

        private void Prepare()
        {
            MediaFile media;
            try
            {
                media = MediaFile.Read(_path);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("player: " + _path + " cannot be read: " + ex.Message);
                Notify("onError", this, MediaErrorUnknown);
                return;
            }
            if (_decoderKind != 2 && media.Codec != "avc1")
            {
                Notify("onError", this, MediaErrorUnsupported);
                return;
            }
            lock (_lock)
            {
                _media = media;
                _position = media.IsLive ? 0 : Math.Min(_position, media.Duration);
                _clock.Restart();
                ScheduleEnd();
            }
            Notify("onPrepared", this);
            JArray tracks = new JArray();
            foreach (string name in media.SubtitleTracks)
            {
                tracks.Add(new JObject(new JProperty("names", name), new JProperty("language", string.Empty)));
            }
            Notify("onInfo", this, InfoSubtitleList, new JObject(new JProperty("Subtitle", tracks)).ToString());
        }

        public void start()
        {
            lock (_lock)
            {
                _position = Position();
                _playing = true;
                _clock.Restart();
                ScheduleEnd();
            }
        }

        public void pause()
        {
            lock (_lock)
            {
                _position = Position();
                _playing = false;
                ScheduleEnd();
            }
        }

        public void stop()
        {
            pause();
        }

        public void release()
        {
            stop();
            _listener = null;
        }

        /// <summary>
        /// Moves to the position, within the video, and reports it done at once.
        /// </summary>
        public void seekTo(int position)
        {
            lock (_lock)
            {
                _position = Math.Max(0, _media != null ? Math.Min(position, _media.Duration) : position);
                _clock.Restart();
                ScheduleEnd();
            }
            Notify("onSeekToComplete", this);
        }

        public int getCurrentPosition()
        {
            lock (_lock)
            {
                return Position();
            }
        }

        public int getDuration()
        {
            return _media != null ? _media.Duration : 0;
        }

        public int getVideoWidth()
        {
            return _media != null ? _media.Width : 0;
        }

        public int getVideoHeight()
        {
            return _media != null ? _media.Height : 0;
        }

        /// <summary>
        /// The audio tracks as a JSON array of their index and handler_name; null before the video
        /// is read.
        /// </summary>
        public string getAudioInfo()
        {
            if (_media == null)
            {
                return null;
            }
            JArray tracks = new JArray();
            foreach (var track in _media.AudioTracks)
            {
                tracks.Add(new JObject(new JProperty("index", track.Key), new JProperty("handler_name", track.Value)));
            }
            return tracks.ToString();
        }

        public int setAudioStream(int index)
        {
            AudioStream = index;
            return 0;
        }

        /// <summary>
        /// The bandwidths of an HLS stream's qualities; null for a single file.
        /// </summary>
        public int[] getHlsBandwidths()
        {
            return _media != null ? _media.Bandwidths : null;
        }

        /// <summary>
        /// auto 1 lets the stream choose; otherwise it plays the quality of that bandwidth.
        /// </summary>
        public int setHlsBandwidths(int auto, int bandwidth)
        {
            HlsBandwidth = auto == 1 ? 0 : bandwidth;
            return 0;
        }

        public int setHeadPosition3DAudio(float[] headPose)
        {
            return 0;
        }

        public int setStereoSpread3DAudio(float spread)
        {
            return 0;
        }

        public void disableSub()
        {
            _subtitleOn = false;
            _subtitle = null;
        }

        public void setSubTitle(bool on)
        {
            _subtitleOn = on;
        }

        public void setSubTitleType(int type)
        {
        }

        /// <summary>
        /// Chooses a subtitle track; this player keeps no text of embedded tracks.
        /// </summary>
        public bool setSubTitleIndex(int index)
        {
            return index >= 0;
        }

        /// <summary>
        /// The track index to give setSubTitleIndex for the subtitle file at that list position.
        /// </summary>
        public int getSubTitlePlugList(int position)
        {
            return position;
        }

        public bool setSubTitleFilePath(string path)
        {
            try
            {
                _subtitle = new SubtitleFile(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool hasSubTitle()
        {
            return _subtitleOn && _subtitle != null;
        }

        public string readSubInfo()
        {
            return _subtitle != null ? _subtitle.TextAt(getCurrentPosition()) : "NULL";
        }

        private int Position()
        {
            if (!_playing || _media == null)
            {
                return _position;
            }
            int position = _position + (int)_clock.ElapsedMilliseconds;
            return _media.IsLive ? position : Math.Min(position, _media.Duration);
        }

        /// <summary>
        /// While playing a video that ends, a timer reports its end; anything else cancels it.
        /// </summary>
        private void ScheduleEnd()
        {
            if (_endTimer != null)
            {
                _endTimer.Dispose();
                _endTimer = null;
            }
            if (_playing && _media != null && !_media.IsLive)
            {
                _endTimer = new Timer(state => End(), null, Math.Max(0, _media.Duration - _position), Timeout.Infinite);
            }
        }

        private void End()
        {
            lock (_lock)
            {
                if (!_playing || Position() < _media.Duration)
                {
                    return;
                }
                _position = _media.Duration;
                _playing = false;
            }
            Notify("onCompletion", this);
        }

        private void Notify(string method, params object[] args)
        {
            AndroidJavaProxy listener = _listener;
            if (listener != null)
            {
                listener.Invoke(method, args);
            }
        }
    }
}
