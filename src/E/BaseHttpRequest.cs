using System;

namespace E
{
    /// <summary>
    /// A request: its action (the address after GameIP), its fields from Encode, and the callback
    /// that runs once the reply is handled or has failed.
    /// </summary>
    public abstract class BaseHttpRequest
    {
        public string action;
        public Action MsgBackAction;

        public abstract string Encode();

        /// <summary>
        /// A reply that is not JSON is only logged.
        /// </summary>
        public virtual void Decode(string data)
        {
            TKLog.Log(action + ": " + data);
        }
    }
}
