using UnityEngine;
namespace E
{
    #region UI样式
    /// <summary>
    /// UI样式
    /// </summary>
    public enum EUIStyle : short
    {
        /// <summary>
        /// 淡入效果
        /// </summary>
        AnimFadeIn = 1,
        /// <summary>
        /// 移动效果
        /// </summary>
        AnimMoveIn = 2,
        /// <summary>
        /// 放缩效果
        /// </summary>
        AnimScaleIn = 4,
        /// <summary>
        /// 全部打开效果
        /// </summary>
        AnimAllIn = AnimFadeIn | AnimMoveIn | AnimScaleIn,

        /// <summary>
        /// 淡出效果
        /// </summary>
        AnimFadeOut = 8,
        /// <summary>
        /// 移除效果
        /// </summary>
        AnimMoveOut = 16,
        /// <summary>
        /// 隐藏效果
        /// </summary>
        AnimScaleOut = 32,
        /// <summary>
        /// 全部关闭效果
        /// </summary>
        AnimAllOut = AnimFadeOut | AnimMoveOut | AnimScaleOut
    }
    #endregion
}
