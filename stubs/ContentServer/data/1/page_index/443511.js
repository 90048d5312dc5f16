{
  "data": {
    "landscape_url": {
      "contents": "1/page_index/443511.js",
      "nav": "1/nav_block/443511.js"
    },
    "list": [
      {
        "title": "热播推荐",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/banner.png",
        "layout_type": "2-2",
        "url": {
          "contents": "1/detail/vr/2001.js",
          "nav": ""
        },
        "banner": [
          {
            "title": "长城日出360°",
            "type": "4",
            "subtype": "0",
            "pic_url": "{server}images/banner.png",
            "layout_type": "2-2",
            "url": {
              "contents": "1/detail/vr/2001.js",
              "nav": ""
            }
          },
          {
            "title": "极限滑雪360°",
            "type": "4",
            "subtype": "0",
            "pic_url": "{server}images/banner.png",
            "layout_type": "2-2",
            "url": {
              "contents": "1/detail/vr/2002.js",
              "nav": ""
            }
          },
          {
            "title": "星际远航",
            "type": "1",
            "subtype": "0",
            "pic_url": "{server}images/banner.png",
            "layout_type": "2-2",
            "url": {
              "contents": "1/detail/movie/1001.js",
              "nav": ""
            }
          }
        ]
      },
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
        "title": "雪山之巅360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2004.js",
          "nav": ""
        }
      },
      {
        "title": "城市夜景全景",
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
        "title": "古镇漫游",
        "type": "3",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/roam/4002.js",
          "nav": ""
        }
      },
      {
        "title": "动物世界",
        "type": "1",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/movie/1002.js",
          "nav": ""
        }
      }
    ]
  }
}
