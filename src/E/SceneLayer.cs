/*
 * Scene layers with explicit integer values 4, 8 and 9.
 */
using UnityEngine;

namespace E
{
    #region 场景层级
    /// <summary>
    /// 场景层级
    /// </summary>
    public enum SceneLayer
    {
        Water = 4,
        GUI2D = 8,
        GUI2DEffect = 9
    }
    #endregion
}
