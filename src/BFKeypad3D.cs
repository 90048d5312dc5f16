using DorvaRo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The keypad of the 3D interface. Every BFButton under it is a key that types its label; the key
/// named "Backspace" deletes the last character instead. It types into m_RegisterInputText, the
/// text of the registered field, where a grey caret stands at the end while input is active.
/// </summary>
public class BFKeypad3D : MonoBehaviour
{
    public const string CARET = "<color=#727272FF>|</color>";
    public const string BACKSPACE = "Backspace";

    public InputField3D m_RegisterInputField;
    public Text m_RegisterInputText;

    void Awake()
    {
        foreach (BFButton key in GetComponentsInChildren<BFButton>(true))
        {
            BFButton pressed = key;
            key.onClick = () => Press(pressed);
        }
    }

    /// <summary>
    /// Shows the caret at the end of the registered text.
    /// </summary>
    public void SetInputActive()
    {
        if (m_RegisterInputText != null && !m_RegisterInputText.text.EndsWith(CARET))
        {
            m_RegisterInputText.text += CARET;
        }
    }

    private void Press(BFButton key)
    {
        if (m_RegisterInputText == null)
        {
            return;
        }
        string text = m_RegisterInputText.text.Replace(CARET, string.Empty);
        if (key.name == BACKSPACE)
        {
            text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
        }
        else
        {
            text += key.text.text;
        }
        m_RegisterInputText.text = text + CARET;
    }
}
