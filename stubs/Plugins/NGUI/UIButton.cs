// Stand-in for the NGUI plug-in (not available here): the host sends the message OnClick to the
// clicked object, and these components react to it as NGUI's do.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    [SerializeField]
    private string _value = string.Empty;

    /// <summary>
    /// Never null: setting null gives "".
    /// </summary>
    public string value
    {
        get { return _value; }
        set { _value = value ?? string.Empty; }
    }
}

/// <summary>
/// A click calls the view method named by onClick, upwards through the hierarchy; a disabled
/// button takes no click.
/// </summary>
public class UIButton : MonoBehaviour
{
    public string onClick = string.Empty;
    public bool isEnabled = true;

    void OnClick()
    {
        if (isEnabled && onClick != string.Empty)
            gameObject.SendMessageUpwards(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    public bool value;

    void OnClick()
    {
        value = !value;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }
}
