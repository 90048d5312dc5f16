// Stands in for the ICode state machine plug-in: CategoryAttribute, which files an action or condition under a Category.
using System;

namespace ICode
{
    /// <summary>
    /// Only read by the plug-in's editor; kept so the marked classes compile.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CategoryAttribute : Attribute
    {
        public CategoryAttribute(Category category)
        {
            Category = category;
        }

        public Category Category { get; private set; }
    }
}
