{
  "data": {
    "res_id": "2010",
    "title": "沙漠星空360°",
    "type": "4",
    "desc": "沙漠星空，360度全景视频。",
    "duration": "125",
    "score": "8.0",
    "source": "全景工作室",
    "thumb_pic_url": [
      "{server}images/poster.png"
    ],
    "is_panorama": "1",
    "video_dimension": "0",
    "pov_heading": "0",
    "payment_type": "0",
    "payment_count": "0",
    "operation_type": "1",
    "video_attrs": [
      {
        "definition_id": "4",
        "download_url": "{server}media/2010.mp4",
        "size": "0.1M"
      }
    ],
    "landscape_url": {
      "contents": "1/detail/vr/2010.js",
      "nav": ""
    }
  }
}
