{
  "data": {
    "total": "2",
    "list": [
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
        "title": "热气球之旅360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2006.js",
          "nav": ""
        }
      }
    ]
  }
}
