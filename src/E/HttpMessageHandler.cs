using System;
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// Makes the reply class that carries a protocol id.
    /// </summary>
    public static class HttpMessageHandler
    {
        private static Dictionary<int, Type> _types;

        /// <summary>
        /// Null for an id that no class carries.
        /// </summary>
        public static BaseHttpResponse Handle(int id)
        {
            if (_types == null)
            {
                _types = new Dictionary<int, Type>();
                foreach (Type type in typeof(HttpMessageHandler).Assembly.GetTypes())
                {
                    HttpMessagePortalAttribute portal = (HttpMessagePortalAttribute)Attribute.GetCustomAttribute(type, typeof(HttpMessagePortalAttribute));
                    if (portal != null)
                        _types[portal.Id] = type;
                }
            }
            Type found;
            return _types.TryGetValue(id, out found) ? (BaseHttpResponse)Activator.CreateInstance(found) : null;
        }
    }
}
