{
  "data": {
    "left_nav": [
      {
        "nav_id": "443512",
        "title": "精选",
        "type": "9",
        "subtype": "0",
        "icon": "{server}images/icon.png",
        "bg": "",
        "url": {
          "contents": "1/page_index/443512.js",
          "nav": "1/nav_block/443512.js"
        }
      },
      {
        "nav_id": "5004",
        "title": "游戏",
        "type": "11",
        "subtype": "0",
        "icon": "{server}images/icon.png",
        "bg": "",
        "url": {
          "contents": "1/list/5004.js",
          "nav": ""
        }
      },
      {
        "nav_id": "5005",
        "title": "排行",
        "type": "14",
        "subtype": "0",
        "icon": "{server}images/icon.png",
        "bg": "",
        "url": {
          "contents": "1/list/5005.js",
          "nav": "1/nav/5005.js"
        }
      }
    ],
    "top_nav": [
      {
        "nav_id": "5004",
        "title": "游戏",
        "type": "11",
        "subtype": "0",
        "icon": "",
        "bg": "",
        "url": {
          "contents": "1/list/5004.js",
          "nav": ""
        }
      },
      {
        "nav_id": "5005",
        "title": "排行",
        "type": "14",
        "subtype": "0",
        "icon": "{server}images/icon.png",
        "bg": "",
        "url": {
          "contents": "1/list/5005.js",
          "nav": "1/nav/5005.js"
        }
      }
    ],
    "right_nav": [],
    "left_high_light": {
      "id": "0"
    },
    "top_high_light": {
      "id": "443512"
    }
  }
}
