/*
 * Game status values; OK is the only and default state.
 */
using UnityEngine;

namespace E
{
    #region 游戏当前状态
    public enum GameStatus
    {
        /// <summary>
        /// 正常状态
        /// </summary>
        OK,
    }
    #endregion
}
