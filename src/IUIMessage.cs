/*
 * UI message handler taking either a typed event or a raw byte code.
 */
using UnityEngine;
using E;

#region UI消息处理
/// <summary>
/// UI消息处理
/// </summary>
public interface IUIMessage
{
    void HandleMessage(EUIEventType type, object value);
    void HandleMessage(byte type, object value);
}
#endregion
