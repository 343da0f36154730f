/*
 * Shows a web page in a UniWebView over the panel, below a title bar. Open replaces any UniWebView
 * component on the panel's object with a new one, hooks its key, inset and message events, loads
 * UniWebViewManager.Instance.Url and shows it. Messages from the page, by path, close the panel,
 * change the title or show a tip. The close button, swipe left and the web view's key events go
 * back in the page history or, when none is left, stop the view and close the panel, while Close
 * stops and hides the view and clears its cache.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlUniWebView : UICtrlViewRelateBase<UIViewUniWebView>
    {
        private UniWebView _webView;
        /// <summary>
        /// Set by a "tips" message; WebShow reads it to choose between closing the panel and
        /// showing the web view again.
        /// </summary>
        private bool isCloseWeb = false;
        /// <summary>
        /// Computed once when the controller is created, from the screen height at that time.
        /// </summary>
        private int topInset = (int)(Screen.height * 0.0984375f);

        public override void Awake()
        {
            base.Awake();
            SetAnimInfoHomePageChildPageNew();
        }
        
        public override bool Init()
        {
            if(!base.Init())
                return false;
            _cachedView.UICtrl = this;
            return true;
        }
        
        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim))
                return false;
            OpenURL();
            return true;
        }
        
        public override bool Close(bool ignoreAnim)
        {
            if(!base.Close(ignoreAnim))
                return false;
            if(_webView != null)
                CloseWeb(_webView);
            return true;
        }
        
        private void OpenURL()
        {
            _cachedView.TitleLabel.text = string.Empty;
            _webView = _uiTrans.gameObject.GetComponent<UniWebView>();
            if (_webView != null)
            {
                // The old component is unhooked and destroyed at once, before a new one is added,
                // so each open starts with a fresh view and no page history.
                _webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
                GameObject.DestroyImmediate(_webView);
                _webView = null;
                _webView = _uiTrans.gameObject.AddComponent<UniWebView>();
            }
            else
                _webView = _uiTrans.gameObject.AddComponent<UniWebView>();
            _webView.backButtonEnable = true;
            _webView.OnReceivedKeyCode += OnReceivedKeyCode;
            _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.SetSpinnerLabelText("加载中...");
            _webView.url = UniWebViewManager.Instance.Url;
            _webView.Load();
            _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
        }
        
        private void CloseWeb(UniWebView webView)
        {
            webView.Stop();
            webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
            webView.CleanCache();
        }
        
        /// <summary>
        /// Both orientations get the same insets: the top inset, and zero on the other three sides.
        /// </summary>
        private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
        {
            if (orientation == UniWebViewOrientation.Portrait)
            {
                return new UniWebViewEdgeInsets(topInset, 0, 0, 0);
            }
            else
            {
                return new UniWebViewEdgeInsets(topInset, 0, 0, 0);
            }
        }
        
        private void OnReceivedKeyCode(UniWebView webView, int keyCode)
        {
            if(_webView != null)
            {
                // With no page to go back to, any key event stops the view and closes the panel;
                // otherwise only an Escape press in this frame goes back.
                bool canBack = _webView.CanGoBack();
                if(!canBack)
                {
                    CloseWeb(_webView);
                    GUIFrontUIManager.Instance.CloseUI(this, false);
                    return;
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    _webView.GoBack();
                }
            }
            else
            {
                return;
            }
        }
        
        public void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
        {
            if(!_isInit || !_isOpen)
                return;
            switch(message.path)
            {
                //点击关闭按钮
                case "return":
                    CloseWebHandler();
                    break;
                //关闭网页
                case "closeWeb":
                    CloseWeb(_webView);
                    GUIFrontUIManager.Instance.CloseUI(this, false);
                    break;
                //改变顶部显示标题
                case "title":
                    // Only the first argument's value is used as the title.
                    foreach (var query in message.args)
                    {
                        _cachedView.TitleLabel.text = query.Value;
                        break;
                    }
                    break;
                case "tips":
                    webView.Stop();
                    webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
                    // With no arguments an "unknown error" tip is shown; otherwise the first
                    // argument's value is the tip. Example: two arguments show the first value and
                    // set isCloseWeb, so WebShow later closes the panel.
                    if(message.args.Count == 0)
                    {
                        UITipsManager.Instance.ShowMsg("未知错误");
                    }
                    if(message.args.Count > 1)
                    {
                        isCloseWeb = true;
                    }
                    else
                    {
                        isCloseWeb = false;
                    }
                    foreach (var query in message.args)
                    {
                        UITipsManager.Instance.ShowMsg(query.Value);
                        break;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Ends what a "tips" message started: it closes the panel when that message had more than
        /// one argument, and otherwise shows the hidden view again.
        /// </summary>
        public void WebShow()
        {
            if(!_isInit || !_isOpen)
                return;
            if(isCloseWeb)
            {
                CloseWeb(_webView);
                GUIFrontUIManager.Instance.CloseUI(this, false);
            }
            else
            {
                _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
            }
        }
        
        public void CloseWebHandler()
        {
            // Without a view the panel just closes; with one, the button goes back a page while
            // history exists and closes the panel when it does not.
            if (_webView == null)
            {
                GUIFrontUIManager.Instance.CloseUI(this, false);
                return;
            }
            if(_webView != null)
            {
                bool canBack = _webView.CanGoBack();
                if(!canBack)
                {
                    CloseWeb(_webView);
                    GUIFrontUIManager.Instance.CloseUI(this, false);
                }
                else
                {
                    _webView.GoBack();
                }
            }

        }
        
        public override void SwipeLeftEvent()
        {
            // Swipe left acts like the close button.
            CloseWebHandler();
        }
    }
}
