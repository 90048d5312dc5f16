{
  "data": {
    "res_id": "4002",
    "title": "古镇漫游",
    "type": "3",
    "desc": "古镇漫游，在全景中自由行走。",
    "size": "0.1M",
    "source": "全景工作室",
    "score": "9.0",
    "thumb_pic_url": [
      "{server}images/poster.png"
    ],
    "download_url": "{server}media/4001.zip",
    "landscape_url": {
      "contents": "1/detail/roam/4002.js",
      "nav": ""
    }
  }
}
