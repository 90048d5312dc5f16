{
  "data": {
    "res_id": "2012",
    "title": "瀑布探险360°",
    "type": "4",
    "desc": "瀑布探险，360度全景视频。",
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
    "operation_type": "3",
    "video_attrs": [
      {
        "definition_id": "4",
        "download_url": "{server}media/2012.mp4",
        "size": "0.1M"
      }
    ],
    "landscape_url": {
      "contents": "1/detail/vr/2012.js",
      "nav": ""
    }
  }
}
