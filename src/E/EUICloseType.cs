using UnityEngine;

namespace E
{
    /// <summary>
    /// Hide is 0, so an unset field hides rather than destroys.
    /// </summary>
    public enum EUICloseType
    {
        /// <summary>
        /// 隐藏
        /// </summary>
        Hide,
        /// <summary>
        /// 销毁
        /// </summary>
        Destroy
    }
}
