{
 "data": {
  "id": 1001,
  "title": "星际远航",
  "type": "1",
  "description": "一艘飞船载着最后的船员穿越星海，寻找新的家园。画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由，画面清晰，视角自由。",
  "directors": "李远",
  "actors": "王星, 赵航",
  "score": "8.6",
  "area": "中国",
  "year": "2016",
  "cate": "科幻",
  "maxseq": 2,
  "landscape_url": {
   "contents": "1/detail/movie/1001.js",
   "nav": ""
  },
  "typeid": "2",
  "total": 2,
  "is_3d": 0,
  "pic": "{server}images/poster.png",
  "albums": [
   {
    "id": 1,
    "hdtype": "480",
    "maxseq": 2,
    "videos": [
     {
      "id": 11,
      "seq": 1,
      "title": "第1集",
      "url": "{server}media/movie_480.mp4",
      "start": 0,
      "end": 0,
      "is_slice": 0
     },
     {
      "id": 12,
      "seq": 2,
      "title": "第2集",
      "url": "{server}media/movie_480.mp4",
      "start": 0,
      "end": 0,
      "is_slice": 0
     }
    ]
   },
   {
    "id": 2,
    "hdtype": "720",
    "maxseq": 2,
    "videos": [
     {
      "id": 21,
      "seq": 1,
      "title": "第1集",
      "url": "{server}media/movie_720.mp4",
      "start": 0,
      "end": 0,
      "is_slice": 0
     },
     {
      "id": 22,
      "seq": 2,
      "title": "第2集",
      "url": "{server}media/movie_720.mp4",
      "start": 0,
      "end": 0,
      "is_slice": 0
     }
    ]
   },
   {
    "id": 3,
    "hdtype": "1080",
    "maxseq": 2,
    "videos": [
     {
      "id": 31,
      "seq": 1,
      "title": "第1集",
      "url": "{server}media/movie_1080.mp4",
      "start": 0,
      "end": 0,
      "is_slice": 0
     },
     {
      "id": 32,
      "seq": 2,
      "title": "第2集",
      "url": "{server}media/movie_1080.mp4",
      "start": 0,
      "end": 0,
      "is_slice": 0
     }
    ]
   }
  ]
 }
}
