{
  "data": {
    "total": "8",
    "list": [
      {
        "title": "深海探秘360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2003.js",
          "nav": ""
        }
      },
      {
        "title": "海岛冲浪360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2011.js",
          "nav": ""
        }
      },
      {
        "title": "珊瑚礁全景",
        "type": "2",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/pic/3001.js",
          "nav": ""
        }
      },
      {
        "title": "沉船漫游",
        "type": "3",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/roam/4001.js",
          "nav": ""
        }
      },
      {
        "title": "鲸群纪录片",
        "type": "1",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/movie/1001.js",
          "nav": ""
        }
      },
      {
        "title": "海底隧道全景",
        "type": "2",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/pic/3002.js",
          "nav": ""
        }
      },
      {
        "title": "深渊探险360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2012.js",
          "nav": ""
        }
      },
      {
        "title": "海洋馆漫游",
        "type": "3",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/roam/4002.js",
          "nav": ""
        }
      }
    ]
  }
}
