using System;

namespace E
{
    /// <summary>
    /// The protocol id of the reply class it marks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class HttpMessagePortalAttribute : Attribute
    {
        public readonly int Id;

        public HttpMessagePortalAttribute(int id)
        {
            Id = id;
        }
    }
}
