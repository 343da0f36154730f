/*
 * Message type codes sent between client parts; NM_CLIENT_MAX marks the end of the client range.
 */
using UnityEngine;

namespace E
{
    #region 消息类型
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum IMsgType
    {
        CommonMsg,
        /// <summary>
        /// Pinned at 3, so IndexChart through OutLogin take 4 to 9 and NM_CLIENT_MAX is 10.
        /// </summary>
        ILogin = 3,
        IndexChart,
        MyCommission,
        MyOtherUser,
        UserInformation,
        MyMessage,
        OutLogin,
        /// <summary>
        /// 客户端相关的消息类型
        /// </summary>
        NM_CLIENT_MAX,
    }
    #endregion
}
