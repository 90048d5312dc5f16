{
  "data": {
    "res_id": "6007",
    "title": "虚拟画室",
    "type": "6",
    "desc": "虚拟画室，头显上的应用。",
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
    "download_url": "{server}media/6007.apk",
    "package_name": "com.vrlauncher.app6007",
    "versioncode": "1",
    "landscape_url": {
      "contents": "1/detail/app/6007.js",
      "nav": ""
    }
  }
}
