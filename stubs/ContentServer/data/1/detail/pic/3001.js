{
  "data": {
    "res_id": "3001",
    "title": "桂林山水全景",
    "type": "2",
    "desc": "桂林山水全景，720度全景图片。",
    "size": "0.1M",
    "source": "全景工作室",
    "score": "8.8",
    "thumb_pic_url": [
      "{server}images/poster.png"
    ],
    "download_url": "{server}images/banner.png",
    "pov_heading": "90",
    "landscape_url": {
      "contents": "1/detail/pic/3001.js",
      "nav": ""
    }
  }
}
