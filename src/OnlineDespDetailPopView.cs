/*
 * Pop-up that shows a title and a long text, with a close button that closes the pop-up and then
 * runs a callback from the caller. Init must run before SetParameters, because the text fields it
 * fills are found in Init and SetParameters skips any that are null. Opening darkens the scene
 * graphics and closing brightens them again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DorvaRo;
using CurvedUI;

public class OnlineDespDetailPopView : BaseView
{
    private Text _TitleText;
    private Text _ContentText;
    private BFButton _CloseBtn;
    private Image _BgImage;
    private CurvedUIVertexEffect _BgImageEffect;

    private Action<object> _closeCallback;

    /// <summary>
    /// Makes Init run only once per instance, however often the pop-up is reopened.
    /// </summary>
    private bool _isInit = false;

    public void Init()
    {
        if (_isInit)
        {
            return;
        }
        _isInit = true;
        _TitleText = GetChildWight<Text>("TitleText", gameObject);
        _ContentText = GetChildWight<Text>("ContentText", gameObject);
        _CloseBtn = GetChildWight<BFButton>("CloseBtn", gameObject);
        _BgImage = GetChildWight<Image>("BgImage", gameObject);
        // The curved effect is read from the same "BgImage" child as the image.
        _BgImageEffect = GetChildWight<CurvedUIVertexEffect>("BgImage", gameObject);

        if (_CloseBtn != null)
        {
            // The callback is read at click time, so it is the one from the latest SetParameters;
            // it receives null as its argument.
            _CloseBtn.onClick = () =>
            {
                App.UIMgr.ClosePopup();
                if (_closeCallback != null)
                {
                    _closeCallback(null);
                }
            };
        }
    }

    public void Update()
    {
        //认为是黑色图片，手动刷新一下颜色。
        if (_BgImage != null && _BgImage.sprite != null && _BgImageEffect != null)
        {
            _BgImageEffect.SetDirty();
        }
    }

    public void SetParameters(string titleText, string contentText, Action<object> closeCallback, bool isBlockerEvent = true)
    {
        if (_TitleText != null)
        {
            _TitleText.text = titleText;
        }

        if (_ContentText != null)
        {
            _ContentText.text = contentText;
        }

        // Replaces any earlier callback; null means closing runs nothing more.
        _closeCallback = closeCallback;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        GraphicController.instance.TurnDark();
    }

    public override void OnClose()
    {
        base.OnClose();
        GraphicController.instance.TurnBright();
    }

    public void TurnBright()
    {
        GraphicController.instance.TurnBright();
    }
}
