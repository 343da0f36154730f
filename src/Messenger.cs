using UnityEngine;

#region Public

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// Same shape as the byte overload of IUIMessage.HandleMessage.
/// </summary>
public delegate void DispatchEvent(byte type, object data);
#endregion
