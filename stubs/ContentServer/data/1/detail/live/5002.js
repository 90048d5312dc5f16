{
  "data": {
    "title": "跨年晚会直播",
    "type": "5",
    "desc": "跨年晚会直播，全景现场。",
    "screenshot": [
      "{server}images/poster.png"
    ],
    "live_start_time": "4100000000000",
    "live_end_time": "4100007200000",
    "review_url": "",
    "is_panorama": "1",
    "video_dimension": "0",
    "landscape_url": {
      "contents": "1/detail/live/5002.js",
      "nav": ""
    }
  }
}
