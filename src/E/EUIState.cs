/*
 * UI states: closed, normal, or playing an open or close animation.
 */
using UnityEngine;
namespace E
{
    #region UI状态
    public enum EUIState
    {
        Close,
        Normal,
        OpenAnim,
        CloseAnim
    }
    #endregion
}
