// Stands in for the media parsing of the device's player library: what the player needs to know
// of a video before it plays it, read from the file's own header (an MP4's boxes) or from an HLS
// playlist. Nothing is decoded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace Android
{
    /// <summary>
    /// The length, picture size, video codec and tracks of a video. Duration is in milliseconds;
    /// a live playlist has none.
    /// </summary>
    public class MediaFile
    {
        private static readonly HttpClient _http = new HttpClient();

        public int Duration;
        public int Width;
        public int Height;
        public string Codec = string.Empty;
        public bool IsLive;
        public int[] Bandwidths;
        /// <summary>
        /// Audio tracks: the track's number in the file and its handler name.
        /// </summary>
        public List<KeyValuePair<int, string>> AudioTracks = new List<KeyValuePair<int, string>>();
        public List<string> SubtitleTracks = new List<string>();
        private int _tracks;

        /// <summary>
        /// Reads a local file or an http URL, an HLS playlist when the path says m3u8 ("m3u8:" or
        /// "m3u8live:" before the URL). Throws when it cannot be read or is not a video.
        /// </summary>
        public static MediaFile Read(string path)
        {
            string location = Regex.Replace(path, "^m3u8(live)?:", string.Empty);
            byte[] bytes = Fetch(location);
            MediaFile media = new MediaFile();
            if (Encoding.ASCII.GetString(bytes, 0, Math.Min(7, bytes.Length)) == "#EXTM3U")
            {
                media.ReadPlaylist(location, Encoding.UTF8.GetString(bytes));
            }
            else
            {
                media.ReadBoxes(bytes, 0, bytes.Length, null);
            }
            if (media.Duration <= 0 && !media.IsLive)
            {
                throw new InvalidDataException("no video in " + path);
            }
            return media;
        }

        private static byte[] Fetch(string location)
        {
            if (location.StartsWith("http://") || location.StartsWith("https://"))
            {
                return _http.GetByteArrayAsync(location).GetAwaiter().GetResult();
            }
            return File.ReadAllBytes(location);
        }

        /// <summary>
        /// A master playlist gives the bandwidths and the picture size of its streams and is read
        /// on through its first stream; a media playlist gives the length, and is live without an
        /// end mark.
        /// </summary>
        private void ReadPlaylist(string location, string text)
        {
            Codec = "avc1";
            List<int> bandwidths = new List<int>();
            string firstStream = null;
            bool nextIsStream = false;
            double seconds = 0;
            IsLive = true;
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                Match bandwidth = Regex.Match(line, @"^#EXT-X-STREAM-INF:.*BANDWIDTH=(\d+)");
                Match size = Regex.Match(line, @"RESOLUTION=(\d+)x(\d+)");
                if (bandwidth.Success)
                {
                    bandwidths.Add(int.Parse(bandwidth.Groups[1].Value));
                    nextIsStream = true;
                    if (size.Success && Width == 0)
                    {
                        Width = int.Parse(size.Groups[1].Value);
                        Height = int.Parse(size.Groups[2].Value);
                    }
                }
                else if (line.StartsWith("#EXTINF:"))
                {
                    seconds += double.Parse(line.Substring(8).TrimEnd(','), System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (line == "#EXT-X-ENDLIST")
                {
                    IsLive = false;
                }
                else if (nextIsStream && line.Length > 0 && !line.StartsWith("#"))
                {
                    nextIsStream = false;
                    firstStream = firstStream ?? new Uri(new Uri(location), line).ToString();
                }
            }
            if (firstStream != null)
            {
                Bandwidths = bandwidths.ToArray();
                ReadPlaylist(firstStream, Encoding.UTF8.GetString(Fetch(firstStream)));
                return;
            }
            Duration = IsLive ? 0 : (int)(seconds * 1000);
        }

        /// <summary>
        /// Walks the MP4 boxes: the movie header gives the length, each track header its picture
        /// size, each handler its kind and name, each sample description its codec.
        /// </summary>
        private void ReadBoxes(byte[] data, int start, int end, string[] track)
        {
            int offset = start;
            while (offset + 8 <= end)
            {
                int size = BigEndian(data, offset);
                string type = Encoding.ASCII.GetString(data, offset + 4, 4);
                if (size < 8 || offset + size > end)
                {
                    throw new InvalidDataException("broken box " + type);
                }
                int content = offset + 8;
                switch (type)
                {
                    case "moov":
                    case "mdia":
                    case "minf":
                    case "stbl":
                        ReadBoxes(data, content, offset + size, track);
                        break;
                    case "trak":
                        string[] newTrack = new string[5];
                        ReadBoxes(data, content, offset + size, newTrack);
                        AddTrack(newTrack);
                        break;
                    case "mvhd":
                        bool wide = data[content] == 1;
                        long timescale = BigEndian(data, content + (wide ? 20 : 12));
                        long duration = wide ? ((long)BigEndian(data, content + 24) << 32) | (uint)BigEndian(data, content + 28) : (uint)BigEndian(data, content + 16);
                        Duration = (int)(duration * 1000 / timescale);
                        break;
                    case "tkhd":
                        track[0] = (BigEndian(data, offset + size - 8) >> 16).ToString();
                        track[1] = (BigEndian(data, offset + size - 4) >> 16).ToString();
                        break;
                    case "hdlr":
                        track[2] = Encoding.ASCII.GetString(data, content + 8, 4);
                        track[3] = Encoding.UTF8.GetString(data, content + 24, offset + size - content - 24).TrimEnd('\0');
                        break;
                    case "stsd":
                        track[4] = Encoding.ASCII.GetString(data, content + 12, 4);
                        break;
                }
                offset += size;
            }
        }

        /// <summary>
        /// track: width, height, handler type, handler name, codec.
        /// </summary>
        private void AddTrack(string[] track)
        {
            int number = ++_tracks;
            if (track[2] == "vide")
            {
                Width = int.Parse(track[0]);
                Height = int.Parse(track[1]);
                Codec = track[4];
            }
            else if (track[2] == "soun")
            {
                AudioTracks.Add(new KeyValuePair<int, string>(number, track[3]));
            }
            else if (track[2] == "sbtl" || track[2] == "subt" || track[2] == "text")
            {
                SubtitleTracks.Add(track[3]);
            }
        }

        private static int BigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }
}
