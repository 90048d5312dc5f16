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
          "contents": "1/detail/pic/3003.js",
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
          "contents": "1/detail/roam/4003.js",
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
          "contents": "1/detail/movie/1003.js",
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
          "contents": "1/detail/pic/3004.js",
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
          "contents": "1/detail/vr/2013.js",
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
          "contents": "1/detail/roam/4004.js",
          "nav": ""
        }
      }
    ]
  }
}
