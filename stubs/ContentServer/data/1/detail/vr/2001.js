{
  "data": {
    "res_id": "2001",
    "title": "长城日出360°",
    "type": "4",
    "desc": "长城日出，360度全景视频。画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由。",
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
        "definition_name": "1080",
        "play_url": "{server}media/vr_1080.mp4",
        "download_url": "{server}media/2001.mp4",
        "size": "0.1M"
      },
      {
        "definition_id": "7",
        "definition_name": "4k",
        "play_url": "{server}media/vr_4k.mp4",
        "download_url": "{server}media/2001-4k.mp4",
        "size": "0.2M"
      }
    ],
    "landscape_url": {
      "contents": "1/detail/vr/2001.js",
      "nav": ""
    }
  }
}
