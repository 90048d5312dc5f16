{
  "data": {
    "landscape_url": {
      "contents": "1/page_index/443512.js",
      "nav": "1/nav_block/443512.js"
    },
    "list": [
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
        "title": "极速赛车",
        "type": "7",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6003.js",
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
          "contents": "1/detail/app/6004.js",
          "nav": ""
        }
      },
      {
        "title": "全景相册",
        "type": "6",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6005.js",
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
          "contents": "1/detail/app/6006.js",
          "nav": ""
        }
      },
      {
        "title": "虚拟画室",
        "type": "6",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6007.js",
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
          "contents": "1/detail/app/6008.js",
          "nav": ""
        }
      },
      {
        "title": "星空导览",
        "type": "6",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/app/6009.js",
          "nav": ""
        }
      }
    ]
  }
}
