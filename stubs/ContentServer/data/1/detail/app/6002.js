{
  "data": {
    "res_id": "6002",
    "title": "VR影院",
    "type": "6",
    "desc": "VR影院，头显上的应用。",
    "score_count": "120",
    "download_count": "3500",
    "size": "0.1M",
    "play_mode": [
      "0",
      "3"
    ],
    "source": "星游工作室",
    "typename": "工具",
    "bigimages": [
      "{server}images/poster.png"
    ],
    "icon_url": "{server}images/icon.png",
    "background_url": "{server}images/banner.png",
    "download_url": "{server}media/6002.apk",
    "package_name": "com.vrlauncher.app6002",
    "versioncode": "1",
    "landscape_url": {
      "contents": "1/detail/app/6002.js",
      "nav": ""
    }
  }
}
