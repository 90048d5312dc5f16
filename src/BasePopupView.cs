using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup view, and the confirmation popup itself: a title, a message and either one button or
/// OK and Cancel. The pressed button is reported once and the popup closes.
/// </summary>
public class BasePopupView : BaseView
{
    /// <summary>
    /// The button that closed a confirmation: OK or CANCEL of an OK_CANCEL popup, or the single
    /// button of an OK popup.
    /// </summary>
    public enum CALLBACK_BUTTON
    {
        OK,
        CANCEL,
        BUTTON_CANCEL_OK,
    }

    public enum PopupView_Type
    {
        OK,
        OK_CANCEL,
    }

    public const string DEFAULT_OK_TEXT = "确定";
    public const string DEFAULT_CANCEL_TEXT = "取消";

    private Action<CALLBACK_BUTTON, object> _callback;
    private string _okText;

    /// <summary>
    /// Fills the popup. With countDownSeconds above 0 the single button counts down on its label
    /// and presses itself at 0.
    /// </summary>
    public void SetContent(string title, string content, PopupView_Type type, string okText, string cancelText, Action<CALLBACK_BUTTON, object> callback, int countDownSeconds)
    {
        _callback = callback;
        _okText = string.IsNullOrEmpty(okText) ? DEFAULT_OK_TEXT : okText;
        SetLabel(gameObject, "TitleText", title);
        SetLabel(gameObject, "ContentText", content);
        bool isSingle = type == PopupView_Type.OK;
        GetChild("SingleBtn").SetActive(isSingle);
        GetChild("OkBtn").SetActive(!isSingle);
        GetChild("CancelBtn").SetActive(!isSingle);
        SetLabel(GetChild("SingleBtn"), "Text", _okText);
        SetLabel(GetChild("OkBtn"), "Text", _okText);
        SetLabel(GetChild("CancelBtn"), "Text", string.IsNullOrEmpty(cancelText) ? DEFAULT_CANCEL_TEXT : cancelText);
        SetBtnClickMethod("SingleBtn", gameObject, () => Answer(CALLBACK_BUTTON.BUTTON_CANCEL_OK));
        SetBtnClickMethod("OkBtn", gameObject, () => Answer(CALLBACK_BUTTON.OK));
        SetBtnClickMethod("CancelBtn", gameObject, () => Answer(CALLBACK_BUTTON.CANCEL));
        if (isSingle && countDownSeconds > 0)
        {
            StartCoroutine(CountDown(countDownSeconds));
        }
    }

    private IEnumerator CountDown(int seconds)
    {
        for (int left = seconds; left > 0; left--)
        {
            SetLabel(GetChild("SingleBtn"), "Text", _okText + "(" + left + ")");
            yield return new WaitForSeconds(1);
        }
        Answer(CALLBACK_BUTTON.BUTTON_CANCEL_OK);
    }

    private void Answer(CALLBACK_BUTTON button)
    {
        Action<CALLBACK_BUTTON, object> callback = _callback;
        _callback = null;
        App.UIMgr.ClosePopup(gameObject);
        if (callback != null)
        {
            callback(button, null);
        }
    }
}
