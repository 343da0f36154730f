/*
 * Controls the user-management screen and is reached through a lazily cached Instance. Open resets
 * the current sub-panel to None and then switches to the user list panel. ChangePanel closes the
 * old sub-panel and opens the new one, but only while this controller is open. The controller also
 * stores the last search criteria and the IsSearch flag, which the search panel writes and
 * ManageData and the result panel read. It forwards swipe and Android back events to the sub-panel
 * it opened.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class ManageManager : UICtrlViewRelateBase<UIViewManageManager>
    {
        #region 管理器实例
        private static ManageManager _instance;
        /// <summary>
        /// Looked up from GUIManager on first use and cached; while the lookup returns null, it is
        /// retried on every access.
        /// </summary>
        public static ManageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<ManageManager>();
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Search criteria saved by the search panel's SearchValue; the paging and refresh of
        /// results resend them. Reviewed and Signed hold 0, 1 or 2, and UserGrade holds 0 to 3 or
        /// 5, as that panel maps them.
        /// </summary>
        public string UserAccount;

        public string UserName;

        public string UserPhone;

        public string startTime;

        public string endTime;

        public int Reviewed ;

        public int Signed ;

        public int UserGrade;

        /// <summary>
        /// True from a query until either search panel's return button; while it is set, ManageData
        /// opens the result panel for each non-empty page.
        /// </summary>
        public bool IsSearch = false;

        #region 字段
        /// <summary>
        /// 当前Controller对象
        /// </summary>
        public UICtrlBase _curOpenPanel;

        /// <summary>
        /// 当前状态
        /// </summary>
        IManagerPanel _curPanel;
        #endregion

        #region 接口

        public override void Awake()
        {
            base.Awake();
        }
        /// <summary>
        /// 当前面板状态
        /// </summary>
        public IManagerPanel CurPanel { get { return _curPanel; } }



        /// <summary>
        /// 开启面板
        /// </summary>
        /// <returns></returns>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) { return false; }
            // The reset is needed because ChangePanel ignores a switch to the panel already
            // current; without it, a reopen would not open the list panel again. The switch below
            // then always takes the None case.
            _curPanel = IManagerPanel.None;
            switch (_curPanel)
            {
                case IManagerPanel.None:
                    ChangePanel(IManagerPanel.OtherMyUser);
                    break;
            }
            return true;
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="ignoreAnim"></param>
        /// <returns></returns>
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim)) { return false; }
            // The list sub-panel is closed with the manager; _curPanel keeps its value until the
            // next Open resets it.
            GUIManager.Instance.CloseUI<UICtrlOtherUserPanel>(false);
            return true;
        }
        #endregion


        #region 面板切换接口

        /// <summary>
        /// 打开用户管理界面
        /// </summary>
        public void OpenOtherUserPanel()
        {
            ChangePanel(IManagerPanel.OtherMyUser);
        }


        /// <summary>
        /// 转换界面(先关当前界面再开接下来界面)
        /// </summary>
        /// <param name="panel"></param>
        void ChangePanel(IManagerPanel panel)
        {
            if (panel == _curPanel) { return; }

            // While the manager is closed nothing changes, not even _curPanel. Closing None does
            // nothing, so the first switch only opens.
            if (_isOpen)
            {
                CloseSubPanel(_curPanel);
                OpenSubPanel(panel);
                _curPanel = panel;
            }
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="panel"></param>
        void OpenSubPanel(IManagerPanel panel)
        {
            // Animation is skipped unless the manager is in its Normal UI state.
            bool ignoreAnim = !(_currentUIState == EUIState.Normal);
            switch (panel)
            {
                case IManagerPanel.OtherMyUser:
                    // Kept so that swipe and back events can be forwarded to this panel.
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlOtherUserPanel>(null, ignoreAnim);
                    break;
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="panel"></param>
        void CloseSubPanel(IManagerPanel panel)
        {
            switch (panel)
            {
                case IManagerPanel.OtherMyUser:
                    GUIManager.Instance.CloseUI<UICtrlOtherUserPanel>(false);
                    break;
            }
        }

        #endregion


        #region 事件

        /// <summary>
        /// 处理向左滑动手势
        /// </summary>
        public override void SwipeLeftEvent()
        {
            // Events are dropped until a sub-panel has been opened.
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeLeftEvent();
            }
        }


        /// <summary>
        /// 按下Android返回键执行函数
        /// </summary>
        public override void AndroidReturnEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.AndroidReturnEvent();
            }
        }
        #endregion


    }
    

}
