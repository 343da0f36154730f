using UnityEngine;

namespace E
{
    public enum Reason
    {
        /// <summary>
        /// None is 0; Normal, SocketError and Initiative are 1 to 3, and Max is 4.
        /// </summary>
        None,
        /// <summary>
        /// 系统需要解散桌子
        /// </summary>
        Normal,
        /// <summary>
        /// socketError
        /// </summary>
        SocketError,
        /// <summary>
        /// 主动离开
        /// </summary>
        Initiative,
        /// <summary>
        /// add cell对方无座位导致的
        /// </summary>
        Max
    }
}
