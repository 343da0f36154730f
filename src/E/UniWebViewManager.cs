/*
 * Lazily created singleton that records the address for the web view panel: OpenUrl stores the
 * address in Url and then opens UICtrlUniWebView through the front UI manager.
 */
namespace E
{
    public class UniWebViewManager
    {

        private string _url;

        private static UniWebViewManager _instance;

        // ---------------------------------- 属性 ----------------------------

        public string Url
        {
            get
            {
                return _url;
            }
        }

        public static UniWebViewManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UniWebViewManager();
                }
                return _instance;
            }
        }
        
        public void OpenArticle(int articleid)
        {
        
        }

        public void OpenUrl(string url)
        {
            // The address is stored before the open call, so Url already holds it while the panel
            // opens.
            _url = url;
            GUIFrontUIManager.Instance.OpenUI<UICtrlUniWebView>(null, false);
        }
    }
}
