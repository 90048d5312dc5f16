{
  "data": {
    "total": "8",
    "list": [
      {
        "title": "太空探险",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6101.js",
          "nav": ""
        }
      },
      {
        "title": "极速赛车",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6102.js",
          "nav": ""
        }
      },
      {
        "title": "深海垂钓",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6103.js",
          "nav": ""
        }
      },
      {
        "title": "节奏光剑",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6104.js",
          "nav": ""
        }
      },
      {
        "title": "密室逃脱",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6105.js",
          "nav": ""
        }
      },
      {
        "title": "丛林射击",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6106.js",
          "nav": ""
        }
      },
      {
        "title": "星际舰队",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6107.js",
          "nav": ""
        }
      },
      {
        "title": "虚拟画室",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6007.js",
          "nav": ""
        }
      }
    ]
  }
}
