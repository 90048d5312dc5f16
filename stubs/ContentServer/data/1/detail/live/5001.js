{
  "data": {
    "id": "5001",
    "title": "星光演唱会直播",
    "type": "5",
    "desc": "星光演唱会直播，全景现场。",
    "screenshot": [
      "{server}images/poster.png"
    ],
    "live_start_time": "1500000000000",
    "live_end_time": "4100000000000",
    "review_url": "",
    "is_panorama": "1",
    "video_dimension": "0",
    "video_attrs": [
      { "definition_id": "4", "definition_name": "1080", "play_url": "{server}media/live.m3u8" }
    ],
    "landscape_url": {
      "contents": "1/detail/live/5001.js",
      "nav": ""
    }
  }
}
