[
  { "pos_id": "home_wall", "ads": [
    { "ad_id": "201", "ad_url": "http://ads.example/images/banner.png", "keep_time": 5, "pv": [ "http://ads.example/pv?ad=201" ] } ] }
]
