/*
 * Loading indicator. Start parents it to the head while keeping its local offset.
 * ShowLoadingProgress and HideLoadingProgress toggle its root, and other code sets its fill image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingProgress : MonoBehaviour {
    public Image UIRefreshSprite;
    [SerializeField]
    private GameObject LoadingRoot;
    public static LoadingProgress Instance;
    public void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        transform.SetParent(CenterCross.Instance.GetHead(), false);
    }
    public void ShowLoadingProgress()
    {
        LoadingRoot.SetActive(true);
    }
    public void HideLoadingProgress()
    {
        LoadingRoot.SetActive(false);
    }
}
