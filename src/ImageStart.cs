/*
 * Loads one panoramic picture onto the play environment, either from a web URL backed by an
 * on-disk copy or from a file URL, and shows a loading indicator in the meantime. Init must run
 * before AddTexture, since every branch uses the indicator it creates; PicturePlayView.NormalPlay
 * calls them in that order. Download progress fills the indicator's image, and the indicator is
 * hidden when a local texture is applied or a request ends. Disabling or destroying this component
 * destroys the indicator.
 */
using UnityEngine;
using System;
using System.IO;
using BestHTTP;
using DG.Tweening;

public class ImageStart : MonoBehaviour
{
    public static ImageStart Instance;

    private Renderer m_AroundRenderer;
    private GameObject Loading;
    private float Progress;

    public void Awake()
    {
        Instance = this;
    }
    void Start()
    {
    }

    public void Init()
    {
        // The indicator is cloned from the prefab registered on the normal play object.
        Loading = Instantiate(PicturePlayView.Instance.PicturePlayView_Normal.GetComponent<PictureAssetRegister>().MLoadingProgress);
        Loading.SetActive(true);
    }

    public void DrawingPicture()
    {
    }

    private byte[] ReadJPG(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        fs.Seek(0, SeekOrigin.Begin);                
        byte[] data = new byte[fs.Length];
        fs.Read(data, 0, (int)fs.Length);
        fs.Close();
        fs.Dispose();                                
        fs = null;                                   
        return data;
    }

    private Texture2D AddLocalTexture(string path)
    {
        Texture2D newTexture = null;
        byte[] data = ReadJPG(path);
        // The 0 by 0 size is only a starting value; LoadImage resizes the texture to the decoded
        // image.
        newTexture = new Texture2D(0, 0, TextureFormat.RGB24, false);
        newTexture.LoadImage(data);
        return newTexture;
    }

    public void AddTexture(string url, string LocalAddress = "")
    {
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("Image url info is null !");
            return;
        }

        // Caching in the HTTP library is switched off globally, so repeat views rely on the file
        // saved below instead.
        HTTPManager.IsCachingDisabled = true;

        LocalAddress = Services.DownloadService.GetDownloadFolderPath(RoamDownloadType.PanoramicPicture) + "/";

        // Both http and https URLs take this branch. The local copy is named after the last URL
        // segment, so a URL ending in pano.jpg maps to the download folder plus "/pano.jpg". Two
        // URLs with the same last segment share one file.
        if (url.StartsWith("http"))
        {
            string[] urlSegments = url.Split('/');
            LocalAddress += urlSegments[urlSegments.Length - 1];
            if (File.Exists(LocalAddress))
            {
                Loading.GetComponent<LoadingProgress>().HideLoadingProgress();
                PicturePlayView.Instance.AroundTextureSetting(AddLocalTexture(LocalAddress));
            }
            else
            {
                new HTTPRequest(new Uri(url), (req, resp) =>
                {
                    Loading.GetComponent<LoadingProgress>().HideLoadingProgress();
                    switch (req.State)
                    {
                        case HTTPRequestStates.Finished:
                            if (resp.IsSuccess)
                            {
                                // If the file appeared while the request was running, nothing is
                                // written and this response's texture is not applied.
                                if (!File.Exists(LocalAddress))
                                {
                                    File.WriteAllBytes(LocalAddress, resp.Data);
                                    PicturePlayView.Instance.AroundTextureSetting(resp.DataAsTexture2D);
                                }
                            }
                            else
                            {
                                Debug.LogWarning(string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
                                                                resp.StatusCode,
                                                                 resp.Message,
                                                                 resp.DataAsText));
                            }
                            break;

                        case HTTPRequestStates.Error:
                            Debug.LogError("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                            break;

                        case HTTPRequestStates.Aborted:
                            Debug.LogWarning("Request Aborted!");
                            break;

                        case HTTPRequestStates.ConnectionTimedOut:
                            Debug.LogError("Connection Timed Out!");
                            break;

                        case HTTPRequestStates.TimedOut:
                            Debug.LogError("Processing the request Timed Out!");
                            break;
                    }
                    return;
                }) { OnProgress = OnDownloadProgress }.Send();
            }
        }

        if (url.StartsWith("file"))
        {
            url = url.Replace("file://", string.Empty);

            Loading.GetComponent<LoadingProgress>().HideLoadingProgress();
            PicturePlayView.Instance.AroundTextureSetting(AddLocalTexture(url));
        }
    }

    void OnDownloadProgress(HTTPRequest request, int downloaded, int length)
    {
        if (Loading != null)
        {
            // Fraction for the fill image: 512 of 2048 bytes gives 0.25.
            Progress = (float)downloaded / length;
            Loading.GetComponent<LoadingProgress>().UIRefreshSprite.fillAmount = Progress;
        }
    }

    public void OnDisable()
    {
        // This also runs when the component is destroyed, as PicturePlayView.OnClose does.
        Destroy(Loading);
    }
}
