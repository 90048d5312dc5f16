{
  "data": {
    "total": "6",
    "list": [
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
        "title": "草原奔马360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2005.js",
          "nav": ""
        }
      },
      {
        "title": "峡谷飞行360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2007.js",
          "nav": ""
        }
      },
      {
        "title": "极光之夜360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2008.js",
          "nav": ""
        }
      },
      {
        "title": "森林晨曦360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2009.js",
          "nav": ""
        }
      },
      {
        "title": "瀑布探险360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2012.js",
          "nav": ""
        }
      }
    ]
  }
}
