using UnityEngine;

namespace E
{
    #region 网络连接状态
    /// <summary>
    /// 网络连接状态
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// 一般状态
        /// </summary>
        None,
        /// <summary>
        /// 正在连接
        /// </summary>
        Connecting,
        /// <summary>
        /// 已经连接
        /// </summary>
        Connected,
        /// <summary>
        /// 断开连接
        /// </summary>
        Disconnected
    }
    #endregion
}
