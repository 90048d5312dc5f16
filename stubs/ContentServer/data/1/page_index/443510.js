{
  "data": {
    "landscape_url": {
      "contents": "1/page_index/443510.js",
      "nav": "1/nav_block/443510.js"
    },
    "list": [
      {
        "title": "星际远航",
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
        "title": "长城日出360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2001.js",
          "nav": ""
        }
      },
      {
        "title": "桂林山水全景",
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
        "title": "故宫漫游",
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
        "title": "星光演唱会直播",
        "type": "5",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/live/5001.js",
          "nav": ""
        }
      },
      {
        "title": "太空探险",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6001.js",
          "nav": ""
        }
      },
      {
        "title": "VR影院",
        "type": "6",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6002.js",
          "nav": ""
        }
      },
      {
        "title": "海底世界专题",
        "type": "8",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/topic/7001.js",
          "nav": ""
        }
      },
      {
        "title": "极限滑雪360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2002.js",
          "nav": ""
        }
      }
    ]
  }
}
