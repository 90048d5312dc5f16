/*
 * Wraps the BFKeypad3D found under the child CommonKeyPadPanel. Callers pass in an input field and
 * a text, and the view hands both to the keypad before switching its input on.
 */
using Horizon;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 键盘窗口
/// </summary>
public class CommonKeypadView : BaseView
{
    private BFKeypad3D _keypad;

    public CommonKeypadView()
        : base()
    {
    }

    public BFKeypad3D KeyPad
    {
        get { return _keypad; }
    }

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(CommonKeypadViewAction).Name);
        _keypad = GetChildWight<BFKeypad3D>("CommonKeyPadPanel", gameObject);
    }

    /// <summary>
    /// Both targets are assigned before SetInputActive, so the keypad activates against the new
    /// field and text.
    /// </summary>
    public void SetRegisterInputField(InputField3D inputField, Text registerInputText)
    {
        _keypad.m_RegisterInputField = inputField;
        _keypad.m_RegisterInputText = registerInputText;
        _keypad.SetInputActive();
    }
}
