using System;
using System.Collections;
using System.Collections.Generic;
using DorvaRo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every view. Init binds the view to its action (ViewBind) once and then opens it; the
/// helpers find children by name and wire labels, pictures and buttons to notifications.
/// </summary>
public abstract class BaseView : MonoBehaviour
{
    /// <summary>
    /// The picture shown in a slot while its own picture loads.
    /// </summary>
    public static Texture _basebar_bg;

    public ViewInfo CurrentViewOnfo { get; set; }

    /// <summary>
    /// The kind of view the layout is: a stacked page, a popup or a persistent view.
    /// </summary>
    public UIManager.VIEW_TYPE viewType = UIManager.VIEW_TYPE.VIEW;

    private bool _isBound = false;
    private List<Texture> _textures = new List<Texture>();

    public void Init()
    {
        Init(false, false, null);
    }

    public void Init(bool isAnimShow, bool isShowBlock)
    {
        Init(isAnimShow, isShowBlock, null);
    }

    /// <summary>
    /// The first call creates the view and binds its action(s), actionName as well when given;
    /// every call then opens it.
    /// </summary>
    public virtual void Init(bool isAnimShow, bool isShowBlock, string actionName)
    {
        if (!_isBound)
        {
            _isBound = true;
            OnCreateView();
            ViewBind();
            if (!string.IsNullOrEmpty(actionName))
            {
                RegisterAction(actionName);
            }
        }
        OnOpenAnimStart();
        OnOpen();
    }

    public virtual void OnCreateView()
    {
    }

    public virtual void ViewBind()
    {
    }

    public virtual void OnOpenAnimStart()
    {
    }

    public virtual void OnOpen()
    {
    }

    public virtual void OnCloseAnimStart()
    {
    }

    public virtual void OnClose()
    {
    }

    /// <summary>
    /// Called when the view comes back to the top of the stack.
    /// </summary>
    public virtual void ReOpen()
    {
    }

    public void OnEnable()
    {
    }

    public void Start()
    {
    }

    /// <summary>
    /// Makes this view the one the named action works on.
    /// </summary>
    public void RegisterAction(string actionName)
    {
        BaseViewAction action = App.Notifier.UIRegister.GetAction(actionName);
        if (action == null)
        {
            Debug.LogError("action " + actionName + " is not registered");
            return;
        }
        action.ViewComponent = this;
    }

    public GameObject GetChild(string name)
    {
        return GetChild(name, gameObject);
    }

    public GameObject GetChild(string name, GameObject parent)
    {
        return Horizon.Util.GetObjectExactMatch(parent, name);
    }

    public T GetChildWight<T>(string name)
    {
        return GetChildWight<T>(name, gameObject);
    }

    public T GetChildWight<T>(string name, Transform parent)
    {
        return GetChildWight<T>(name, parent.gameObject);
    }

    public T GetChildWight<T>(string name, GameObject parent)
    {
        GameObject child = GetChild(name, parent);
        if (child == null)
        {
            return default(T);
        }
        return child.GetComponent<T>();
    }

    public void SetLabel(GameObject parent, string childName, string text)
    {
        SetLabel(parent, childName, text, -1);
    }

    /// <summary>
    /// Sets the text of the named child; a maxNum above 0 shortens longer text to maxNum
    /// characters.
    /// </summary>
    public void SetLabel(GameObject parent, string childName, string text, int maxNum)
    {
        Text label = GetChildWight<Text>(childName, parent);
        if (label == null)
        {
            return;
        }
        if (maxNum > 0 && text != null)
        {
            text = UtilsTools.FormatStringByMaxNum(text, maxNum);
        }
        label.text = text;
    }

    /// <summary>
    /// Stores the nav item on the object's ContentItem and gives its button.
    /// </summary>
    public BFButton SetBFButtonData(GameObject item, HeadNavItemData data)
    {
        ContentItem contentItem = item.GetComponent<ContentItem>();
        if (contentItem != null)
        {
            contentItem.Data = data;
        }
        return item.GetComponent<BFButton>();
    }

    public void SetBtnClickMethod(GameObject button, Action onClick)
    {
        BFButton btn = button.GetComponent<BFButton>();
        if (btn != null)
        {
            btn.onClick = onClick;
        }
    }

    public void SetBtnClickMethod(string childName, GameObject parent, Action onClick)
    {
        GameObject child = GetChild(childName, parent);
        if (child != null)
        {
            SetBtnClickMethod(child, onClick);
        }
    }

    /// <summary>
    /// A click sends the notification with data: an object[] as the argument list, anything else
    /// as the only argument.
    /// </summary>
    public void SetBtnClickMethod(GameObject button, string notificationName, object data)
    {
        object[] args = data as object[];
        if (args == null)
        {
            args = new object[] { data };
        }
        SetBtnClickMethod(button, () => App.Notifier.SendNotification(notificationName, args));
    }

    public void SetBtnClickMethod(string childName, GameObject parent, string notificationName, object data)
    {
        GameObject child = GetChild(childName, parent);
        if (child != null)
        {
            SetBtnClickMethod(child, notificationName, data);
        }
    }

    public void AddTexture(string childName, GameObject parent, string url)
    {
        AddTexture(childName, parent, url, null, false, false, false);
    }

    public void AddTexture(string childName, GameObject parent, string url, Action<Texture> callback, bool isNativeSize = false)
    {
        AddTexture(childName, parent, url, callback, isNativeSize, false, false);
    }

    public void AddTexture(GameObject target, string url, Action<Texture> callback, bool isNativeSize = false, bool isHideUntilLoaded = false, bool isShowDefault = false)
    {
        StartTexture(target.GetComponent<RawImage>(), url, callback, isNativeSize, isHideUntilLoaded, isShowDefault);
    }

    /// <summary>
    /// Loads the picture at url into the named child's RawImage. isNativeSize sizes the image to
    /// the picture, isHideUntilLoaded keeps it transparent until the picture is there, and
    /// isShowDefault shows _basebar_bg meanwhile. callback gets the picture, or null when it
    /// could not be loaded.
    /// </summary>
    public RawImage AddTexture(string childName, GameObject parent, string url, Action<Texture> callback, bool isNativeSize, bool isHideUntilLoaded, bool isShowDefault)
    {
        RawImage image = GetChildWight<RawImage>(childName, parent);
        StartTexture(image, url, callback, isNativeSize, isHideUntilLoaded, isShowDefault);
        return image;
    }

    private void StartTexture(RawImage image, string url, Action<Texture> callback, bool isNativeSize, bool isHideUntilLoaded, bool isShowDefault)
    {
        if (image == null || string.IsNullOrEmpty(url))
        {
            if (callback != null)
            {
                callback(null);
            }
            return;
        }
        if (isShowDefault && _basebar_bg != null)
        {
            image.texture = _basebar_bg;
        }
        Color color = image.color;
        if (isHideUntilLoaded)
        {
            image.color = new Color(color.r, color.g, color.b, 0);
        }
        App.Instance.StartCoroutine(LoadTexture(image, url, callback, isNativeSize, color));
    }

    private IEnumerator LoadTexture(RawImage image, string url, Action<Texture> callback, bool isNativeSize, Color color)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D texture = null;
        if (string.IsNullOrEmpty(www.error))
        {
            texture = www.texture;
        }
        else
        {
            Debug.LogError("texture " + url + " failed: " + www.error);
        }
        www.Dispose();
        if (image != null && texture != null)
        {
            _textures.Add(texture);
            image.texture = texture;
            image.color = color;
            if (isNativeSize)
            {
                image.SetNativeSize();
            }
        }
        if (callback != null)
        {
            callback(texture);
        }
    }

    /// <summary>
    /// Drops the pictures this view loaded.
    /// </summary>
    public void ClearTextureMemeory()
    {
        foreach (Texture texture in _textures)
        {
            Destroy(texture);
        }
        _textures.Clear();
    }
}
