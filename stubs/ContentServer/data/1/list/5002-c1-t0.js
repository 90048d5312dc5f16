{
  "data": {
    "total": "12",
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
        "title": "极限滑雪360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2002.js",
          "nav": ""
        }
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
        "title": "热气球之旅360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2006.js",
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
        "title": "沙漠星空360°",
        "type": "4",
        "subtype": "0",
        "pic_url": "{server}images/poster.png",
        "layout_type": "1-1",
        "url": {
          "contents": "1/detail/vr/2010.js",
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
