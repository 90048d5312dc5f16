/*
 * In Awake, reduces its URL to the file name without ".zip" and logs it, so a URL ending in
 * tour123.zip logs tour123.
 */
using UnityEngine;
using System;

public class RoamTest : MonoBehaviour {

    string download_url = "http://downloads.example/manyou/" + "tour123.zip";

    public void Awake()
    {
        string[] segments = download_url.Split('/');
        download_url = segments[segments.Length - 1];
        download_url = download_url.Replace(".zip", string.Empty);
        Debug.Log(download_url);
    }
}
