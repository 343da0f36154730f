/*
 * Lazily created singleton that shows messages in the common tip popup. AddTips stores the text in
 * Msg and reopens UICtrlCommonTips, which reads Msg when it opens. HandlerCommonMsg turns a login
 * result either into a tip or into the switch from the login panel to the main tab panel.
 */
namespace E
{
    public class UITipsManager
    {
        private static UITipsManager _instance;
        public UICtrlCommonTips uictrl;

        private string _msg;

        public static UITipsManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UITipsManager();
                }
                return _instance;
            }
        }

        public string Msg
        {
            get
            {
                return _msg;
            }
        }

        private void AddTips(string msg)
        {
            _msg = msg;

            UICtrlCommonTips ctrl = GUIManager.Instance.GetUI<UICtrlCommonTips>();
            // An already open tip is closed first, so reopening runs Open again and picks up the
            // new Msg.
            if (ctrl != null && ctrl.IsOpen)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlCommonTips>(false);
            }
            GUIFrontUIManager.Instance.OpenUI<UICtrlCommonTips>(null, false);
        }

        public void ClearTips()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlCommonTips>(false);
        }
		
		public void HandlerCommonMsg(IResult results, string str)
		{
			// Results other than Forbidden, Success and Error are ignored, and str is not used.
			switch (results)
			{
                case IResult.Forbidden:
                    {
                        AddTips("账号冻结");
                        break;
                    }
                case IResult.Success:
				{
					GUIFrontUIManager.Instance.CloseUI<UICtrlLogin>(false);
					GUIManager.Instance.OpenUI<UICtrlMainTag>(null, false);
                    break;
                }
                case IResult.Error:
                    {
                        AddTips("账号或密码错误");
                        break;
                    }
			}
		}

        public void ShowMsg(string msg)
        {
            // A null or empty message shows nothing.
            if (!string.IsNullOrEmpty(msg))
            {
                AddTips(msg);
            }
        }
    }
}
