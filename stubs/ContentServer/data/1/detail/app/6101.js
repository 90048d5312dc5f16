{
  "data": {
    "res_id": "6101",
    "title": "太空探险",
    "type": "7",
    "desc": "太空探险，头显上的游戏。",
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
    "download_url": "{server}media/6101.apk",
    "package_name": "com.vrlauncher.app6101",
    "versioncode": "1",
    "landscape_url": {
      "contents": "1/detail/app/6101.js",
      "nav": ""
    }
  }
}
