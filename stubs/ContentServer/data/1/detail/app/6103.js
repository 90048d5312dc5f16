{
  "data": {
    "res_id": "6103",
    "title": "深海垂钓",
    "type": "7",
    "desc": "深海垂钓，头显上的游戏。",
    "score_count": "120",
    "download_count": "3500",
    "size": "0.1M",
    "play_mode": [
      "0",
      "3"
    ],
    "source": "星游工作室",
    "typename": "冒险",
    "bigimages": [
      "{server}images/poster.png"
    ],
    "icon_url": "{server}images/icon.png",
    "background_url": "{server}images/banner.png",
    "download_url": "{server}media/6103.apk",
    "package_name": "com.vrlauncher.app6103",
    "versioncode": "1",
    "landscape_url": {
      "contents": "1/detail/app/6103.js",
      "nav": ""
    }
  }
}
