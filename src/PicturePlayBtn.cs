/*
 * Controls the back button of picture playback. A click closes the current view through the UI
 * manager and hides the button. Start wires up the click handler, and OpenBtn and CloseBtn show or
 * hide the button after resetting its fill to zero.
 */
using UnityEngine;

public class PicturePlayBtn : MonoBehaviour
{
    public static PicturePlayBtn Instance;
    public enum BtnType
    {
        _backButton,
    }
    private Transform m_MainCamera;

    [SerializeField]
    private DorvaRo.BFButton _backButton;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Init();
        InitClickEvent();
    }

    private void Init()
    {
    }


    private void InitClickEvent()
    {
        _backButton.onClick = () =>
        {
            Back(false);
        };
    }

    public void Back(bool isEnd)
    {
        App.UIMgr.CloseView();
        _backButton.gameObject.SetActive(false);
    }

    public void OpenBtn(BtnType _btnType)
    {
        switch (_btnType)
        {
            case BtnType._backButton:
                // Resetting the fill to zero before showing the button makes each appearance start
                // from an empty fill.
                _backButton.fillImage.fillAmount = 0;
                _backButton.gameObject.SetActive(true);
                break;
        }
    }

    public void CloseBtn(BtnType _btnType)
    {
        switch (_btnType)
        {
            case BtnType._backButton:
                _backButton.fillImage.fillAmount = 0;
                _backButton.gameObject.SetActive(false);
                break;
        }
    }
}
