// Stands in for the ICode state machine plug-in: TooltipAttribute, the help text of an action or condition.
using System;

namespace ICode
{
    /// <summary>
    /// Only read by the plug-in's editor; kept so the marked classes compile.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
