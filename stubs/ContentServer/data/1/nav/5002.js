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
    "right_filter": [
      {
        "id": "1",
        "keyname": "c",
        "title": "类型",
        "list": [
          {
            "id": "0",
            "keyname": "t",
            "title": "全部"
          },
          {
            "id": "1",
            "keyname": "t",
            "title": "自然"
          },
          {
            "id": "2",
            "keyname": "t",
            "title": "城市"
          }
        ]
      }
    ]
  }
}
