{
  "data": {
    "left_nav": [
      {
        "nav_id": "5002",
        "title": "全景视频",
        "type": "11",
        "subtype": "0",
        "icon": "",
        "bg": "",
        "url": {
          "contents": "1/list/5002.js",
          "nav": "1/nav/5002.js"
        }
      },
      {
        "nav_id": "5005",
        "title": "排行",
        "type": "14",
        "subtype": "0",
        "icon": "",
        "bg": "",
        "url": {
          "contents": "1/list/5005.js",
          "nav": "1/nav/5005.js"
        }
      }
    ],
    "right_nav": [
      {
        "nav_id": "6201",
        "title": "海底世界专题",
        "type": "8",
        "subtype": "0",
        "icon": "",
        "bg": "{server}images/icon.png",
        "url": {
          "contents": "1/detail/topic/7001.js",
          "nav": ""
        }
      },
      {
        "nav_id": "6202",
        "title": "星际远航",
        "type": "1",
        "subtype": "0",
        "icon": "",
        "bg": "{server}images/icon.png",
        "url": {
          "contents": "1/detail/movie/1001.js",
          "nav": ""
        }
      }
    ]
  }
}
