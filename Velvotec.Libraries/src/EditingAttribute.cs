/*
 * Declares a parameterless marker attribute that may be placed on any kind of program element.
 */
using System;

namespace Velvotec.Libraries
{
    /// <summary>
    /// Editing属性适合在逻辑可以编译之前打上标记以指示此处可以编写代码.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class EditingAttribute : Attribute
    {
        public EditingAttribute()
        {
        }
    }
}
