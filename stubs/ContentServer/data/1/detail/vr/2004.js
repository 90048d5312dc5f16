{
  "data": {
    "res_id": "2004",
    "title": "雪山之巅360°",
    "type": "4",
    "desc": "雪山之巅，360度全景视频。",
    "duration": "125",
    "score": "8.0",
    "source": "全景工作室",
    "thumb_pic_url": [
      "{server}images/poster.png"
    ],
    "is_panorama": "1",
    "video_dimension": "0",
    "pov_heading": "0",
    "payment_type": "2",
    "payment_count": "5",
    "operation_type": "3",
    "video_attrs": [
      {
        "definition_id": "4",
        "download_url": "{server}media/2004.mp4",
        "size": "0.1M"
      }
    ],
    "landscape_url": {
      "contents": "1/detail/vr/2004.js",
      "nav": ""
    }
  }
}
