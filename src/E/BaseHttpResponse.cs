using LitJson;

namespace E
{
    /// <summary>
    /// A reply, made by HttpMessageHandler from its protocolId.
    /// </summary>
    public abstract class BaseHttpResponse
    {
        public abstract void DecodeJson(JsonData res);

        public virtual void ProcessMsg()
        {
        }

        /// <summary>
        /// A number, a bool or a numeric string; 0 when the key is missing, unlike the indexer.
        /// </summary>
        protected int getInt(JsonData res, string key)
        {
            if (!res.ContainsKey(key) || res[key] == null)
                return 0;
            JsonData value = res[key];
            if (value.IsBoolean)
                return (bool)value ? 1 : 0;
            if (value.IsDouble)
                return (int)(double)value;
            if (value.IsLong)
                return (int)(long)value;
            int number;
            return int.TryParse(value.ToString(), out number) ? number : 0;
        }

        /// <summary>
        /// A bool, a number (not 0) or the text "true"; false when the key is missing.
        /// </summary>
        protected bool getBool(JsonData res, string key)
        {
            if (!res.ContainsKey(key) || res[key] == null)
                return false;
            JsonData value = res[key];
            if (value.IsBoolean)
                return (bool)value;
            if (value.IsString)
                return value.ToString().ToLower() == "true";
            return getInt(res, key) != 0;
        }
    }
}
