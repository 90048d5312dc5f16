[
  { "pos_id": "cinema_left", "ads": [
    { "ad_id": "101", "ad_url": "http://ads.example/images/banner.png", "keep_time": 5, "pv": [ "http://ads.example/pv?ad=101" ] },
    { "ad_id": "102", "ad_url": "http://ads.example/images/poster.png", "keep_time": 5, "pv": [ "http://ads.example/pv?ad=102" ] } ] },
  { "pos_id": "cinema_right", "ads": [
    { "ad_id": "103", "ad_url": "http://ads.example/images/banner.png", "keep_time": 5, "pv": [ "http://ads.example/pv?ad=103" ] } ] }
]
