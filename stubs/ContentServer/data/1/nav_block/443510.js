{
  "data": {
    "left_nav": [
      {
        "nav_id": "5001",
        "title": "个人中心",
        "type": "-1",
        "subtype": "2",
        "icon": "",
        "bg": "",
        "url": {
          "contents": "",
          "nav": ""
        }
      },
      {
        "nav_id": "5002",
        "title": "全景视频",
        "type": "11",
        "subtype": "0",
        "icon": "{server}images/icon.png",
        "bg": "",
        "url": {
          "contents": "1/list/5002.js",
          "nav": "1/nav/5002.js"
        }
      },
      {
        "nav_id": "5003",
        "title": "精选专题",
        "type": "8",
        "subtype": "0",
        "icon": "",
        "bg": "",
        "url": {
          "contents": "1/detail/topic/7001.js",
          "nav": ""
        }
      },
      {
        "nav_id": "443511",
        "title": "VR影院",
        "type": "9",
        "subtype": "0",
        "icon": "{server}images/icon.png",
        "bg": "",
        "url": {
          "contents": "1/page_index/443511.js",
          "nav": "1/nav_block/443511.js"
        }
      }
    ]
  }
}
