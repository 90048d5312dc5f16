{
  "data": {
    "title": "海底世界专题",
    "type": "8",
    "desc": "跟随镜头潜入深海，珊瑚礁、鲸群与沉船一一呈现。本专题收录了多部海底全景视频与全景图片，带你从浅海一路下潜到万米深渊，感受海洋的辽阔与神秘，也了解海洋保护的意义。",
    "thumb_pic_url": [
      "{server}images/banner.png"
    ],
    "list_url": "1/topic/7001.js",
    "landscape_url": {
      "contents": "1/detail/topic/7001.js",
      "nav": ""
    }
  }
}
