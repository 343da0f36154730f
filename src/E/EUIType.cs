using UnityEngine;

namespace E
{
    #region UI类型
    /// <summary>
    /// UI类型
    /// </summary>
    public enum EUIType
    {
        /// <summary>
        /// 0级大厅
        /// </summary>
        HallLevel0 = 0,
        /// <summary>
        /// 1级大厅
        /// </summary>
        HallLevel1 = 5,
        /// <summary>
        /// 1级大厅子级
        /// </summary>
        HallLevel1Child = 10,
        /// <summary>
        /// 2级大厅（竞标、个人资料）
        /// </summary>
        HallLevel2 = 15,
        /// <summary>
        /// 2级大厅子级
        /// </summary>
        HallLevel2Child = 20,
        /// <summary>
        /// 特殊大厅
        /// </summary>
        HallSpecial = 30,
        /// <summary>
        /// 房间
        /// </summary>
        Room = 50,
        /// <summary>
        /// Hall levels step by 5, leaving gaps; Other is 51, just after Room, and Tip is 250.
        /// </summary>
        Other = 51,
        Tip = 250
    }
    #endregion
}
