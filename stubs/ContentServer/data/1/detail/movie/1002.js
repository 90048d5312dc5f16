{
  "data": {
    "title": "动物世界",
    "type": "1",
    "typeid": "1",
    "description": "走进草原、森林与海洋，记录动物的一年。",
    "directors": "陈野",
    "actors": "旁白 林声",
    "score": "9.1",
    "pic": "{server}images/poster.png",
    "area": "中国",
    "year": "2017",
    "cate": "纪录片",
    "maxseq": 1,
    "total": 1,
    "albums": [
      {
        "hdtype": "1080",
        "maxseq": 1,
        "videos": [
          {
            "seq": 1,
            "duration": 5400,
            "url": "{server}media/movie_1080.mp4"
          }
        ]
      }
    ],
    "landscape_url": {
      "contents": "1/detail/movie/1002.js",
      "nav": ""
    }
  }
}
