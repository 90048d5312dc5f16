// Stands in for the Unitycoding utility plug-in: its string colouring for UI rich text.
using UnityEngine;

namespace Unitycoding
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text wrapped in a rich-text colour tag, e.g. "<color=#FFFFFFFF>720</color>".
        /// </summary>
        public static string ColorString(this string text, Color color)
        {
            Color32 c = color;
            return "<color=#" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + c.a.ToString("X2") + ">" + text + "</color>";
        }
    }
}
