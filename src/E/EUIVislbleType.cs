using UnityEngine;

namespace E
{
    /// <summary>
    /// Defult is 0, so an unset field uses SetActive to show and hide.
    /// </summary>
    public enum EUIVislbleType
    {
        /// <summary>
        /// 默认(显示时SetActive(true),隐藏时SetActive(false))
        /// </summary>
        Defult,
        /// <summary>
        /// 显示与隐藏(显示时移动坐标到原点,隐藏时移动到隐藏区域坐标)
        /// </summary>
        Postion
    }
}
