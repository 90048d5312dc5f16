{
  "data": {
    "title": "体育赛事直播",
    "type": "5",
    "desc": "体育赛事直播，全景现场。",
    "screenshot": [
      "{server}images/poster.png"
    ],
    "live_start_time": "1500000000000",
    "live_end_time": "1500007200000",
    "review_url": "",
    "is_panorama": "1",
    "video_dimension": "0",
    "landscape_url": {
      "contents": "1/detail/live/5004.js",
      "nav": ""
    }
  }
}
