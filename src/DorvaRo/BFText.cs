using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// The program's text label; it shows its text as a plain Text does.
    /// </summary>
    public class BFText : Text
    {
    }
}
