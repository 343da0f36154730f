// Stand-in for the UniWebView plug-in, a device's native web view (not available here): it fetches
// the page over HTTP, keeps its history and state, and raises the native side's events.
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event ReceivedMessageDelegate OnReceivedMessage;
    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    public string url;
    public bool backButtonEnable;

    /// <summary>
    /// What the native view shows, for the host: shown or hidden, its insets, spinner text and the
    /// page text once loaded.
    /// </summary>
    public bool Shown;
    public UniWebViewEdgeInsets Insets;
    public string SpinnerText;
    public string Page;

    private readonly List<string> _history = new List<string>();
    private WWW _www;

    public void Load()
    {
        _history.Add(url);
        Fetch();
    }

    private void Fetch()
    {
        Page = null;
        _www = new WWW(url);
    }

    public bool CanGoBack()
    {
        return _history.Count > 1;
    }

    public void GoBack()
    {
        if (!CanGoBack())
            return;
        _history.RemoveAt(_history.Count - 1);
        url = _history[_history.Count - 1];
        Fetch();
    }

    public void Show(bool fade, UniWebViewTransitionEdge edge, float duration)
    {
        Shown = true;
        if (InsetsForScreenOreitation != null)
            Insets = InsetsForScreenOreitation(this, Screen.width > Screen.height ? UniWebViewOrientation.LandScape : UniWebViewOrientation.Portrait);
    }

    public void Hide(bool fade, UniWebViewTransitionEdge edge, float duration)
    {
        Shown = false;
    }

    public void Stop()
    {
        if (_www != null)
            _www.Dispose();
        _www = null;
    }

    public void CleanCache()
    {
    }

    public void SetSpinnerLabelText(string text)
    {
        SpinnerText = text;
    }

    /// <summary>
    /// Native side: the page opened a message URL such as "uniwebview://title?t=Hi".
    /// </summary>
    public void ReceiveMessage(string rawMessage)
    {
        if (OnReceivedMessage != null)
            OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
    }

    /// <summary>
    /// While it shows, the native view takes the back key (Android's key code 4).
    /// </summary>
    void Update()
    {
        if (_www != null && _www.isDone)
        {
            Page = _www.error ?? _www.text;
            _www = null;
        }
        if (Shown && backButtonEnable && Input.GetKeyDown(KeyCode.Escape) && OnReceivedKeyCode != null)
            OnReceivedKeyCode(this, 4);
    }
}
