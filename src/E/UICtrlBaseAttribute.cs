using System;

namespace E
{
    /// <summary>
    /// Marks a UI controller class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UICtrlBaseAttribute : Attribute
    {
    }
}
