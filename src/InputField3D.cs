using UnityEngine;

/// <summary>
/// A text field of the 3D interface. It marks where text is entered; the keypad writes into the
/// Text handed to it with the field (see CommonKeypadView.SetRegisterInputField).
/// </summary>
public class InputField3D : MonoBehaviour
{
}
