{
  "data": {
    "top_nav": [
      {
        "nav_id": "443510",
        "title": "推荐",
        "type": "9",
        "subtype": "27",
        "url": {
          "contents": "1/page_index/443510.js",
          "nav": "1/nav_block/443510.js"
        }
      },
      {
        "nav_id": "443511",
        "title": "频道",
        "type": "9",
        "subtype": "0",
        "url": {
          "contents": "1/page_index/443511.js",
          "nav": "1/nav_block/443511.js"
        }
      },
      {
        "nav_id": "443512",
        "title": "商城",
        "type": "9",
        "subtype": "0",
        "url": {
          "contents": "1/page_index/443512.js",
          "nav": "1/nav_block/443512.js"
        }
      },
      {
        "nav_id": "100001",
        "title": "本地",
        "type": "-1",
        "subtype": "3",
        "url": {
          "contents": "",
          "nav": ""
        }
      }
    ]
  }
}
