using UnityEngine;

namespace E
{
    #region UI事件类型
    /// <summary>
    /// UI事件类型
    /// </summary>
    public enum EUIEventType
    {
        /// <summary>
        /// 点击按钮
        /// </summary>
        Click,
        /// <summary>
        /// 改变标签
        /// </summary>
        ChangeTag,
        /// <summary>
        /// 勾选复选框
        /// </summary>
        CheckBoxSelect,
        /// <summary>
        /// 弹出列表项改变
        /// </summary>
        PopListChanged,
        /// <summary>
        /// 下一页
        /// </summary>
        NextPage,
        /// <summary>
        /// 上一页
        /// </summary>
        LastPage,
        /// <summary>
        /// 当前物品项改变
        /// </summary>
        SelectItem,
        /// <summary>
        /// 完成Tween动作
        /// </summary>
        TweenComplete,
        /// <summary>
        /// 返回键按键
        /// </summary>
        Return,
        /// <summary>
        /// 拖拽按钮
        /// </summary>
        Drag,
        /// <summary>
        /// 鼠标悬停按钮
        /// </summary>
        Hover,
        /// <summary>
        /// 添加物品
        /// </summary>
        AddItem,
        /// <summary>
        /// 减少物品
        /// </summary>
        ReduceItem,
        /// <summary>
        /// 浮动提示框显示
        /// </summary>
        TipShow,
        /// <summary>
        /// 浮动提示框隐藏
        /// </summary>
        TipHide,
        /// <summary>
        /// Values count on implicitly from Click = 0; inserting or reordering members above changes
        /// these four values and every stored or compared value after the change.
        /// </summary>
        Submit,
        LostFocus,
        BuyBlueVip,
        RotateTank
    }
    #endregion
}
