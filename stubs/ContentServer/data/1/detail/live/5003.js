{
  "data": {
    "title": "音乐节直播",
    "type": "5",
    "desc": "音乐节直播，全景现场。",
    "screenshot": [
      "{server}images/poster.png"
    ],
    "live_start_time": "1500000000000",
    "live_end_time": "1500007200000",
    "review_url": "1/detail/vr/2001.js",
    "is_panorama": "1",
    "video_dimension": "0",
    "landscape_url": {
      "contents": "1/detail/live/5003.js",
      "nav": ""
    }
  }
}
