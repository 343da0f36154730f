/*
 * Selects whether a broadcast with no listeners throws or is ignored.
 */
using UnityEngine;

public enum MessengerMode
{
    DontRequireListener,    // 不校验是否有监听者
    RequireListener,        // 校验是否有监听者
}
