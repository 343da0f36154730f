/*
 * Shows the rows found by a search, drawn from the same shared MyOtherUserList and the same
 * broadcast as the user list panel. ManageData opens it when a search page arrives with rows, so
 * Open sends no request of its own. Load-more and pull-down refresh resend the criteria saved on
 * ManageManager. The return button clears IsSearch before closing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 查询结果界面
    /// </summary>
    [UICtrlBase]
    public class UICtrlSearchDetailsResultPanel : UICtrlViewRelateBase<UIViewSearchDetailsResultPanel>
    {
        #region 字段
        /// <summary>
        /// 用户列表项对象池
        /// </summary>
        private UIItemPool<UICtrlItemOtherUserList> _otherUserItemPool = new UIItemPool<UICtrlItemOtherUserList>();


        #endregion
        #region 接口
        public override void Awake()
        {
            base.Awake();
            // Both list panels subscribe to this message, and each one redraws only while open.
            this.AddListener<IUserInfo>("UpdateMyOtherUserItem", UpdateMyOtherUserItem);
        }

        public override bool Init()
        {
            if (!base.Init()) { return false; }
            // Placed under the management screen's transform, like the list panel.
            _uiTrans.parent = ManageManager.Instance.UITrans;
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) { return false; }
            // Only the scroll position is reset; the rows come from the search reply that opened
            // the panel.
            _cachedView.ScrollView.ResetPosition();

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
            _cachedView.ScrollView.ResetPosition();
            return true;
        }

        #endregion
        #region 刷新
        private void UpdateMyOtherUserItem(IUserInfo data)
        {
            // Same drawing as the user list panel: guard on open state and header data, hide all
            // pooled rows, restack 100-unit rows from the shared list, then update the load-more
            // state.
            if (!_isInit || !_isOpen || data == null) { return; }
            _cachedView.MyUserNum.text = "[5b5b5bff]共有用户[398deeff]" + data.myUserNum + "[5b5b5bff]人[5b5b5b00]空[5b5b5bff]一级代理[398deeff]" + data.oneGradeNum + "[5b5b5b00]空[5b5b5bff]二级代理[398deeff]" + data.twoGradeNum + "[5b5b5bff]人";
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<IUserInfo> otherUsers = AppManager.Instance.ManageData.MyOtherUserList;
            Vector3 pos = new Vector3();
            _otherUserItemPool.SetActive(false);
            for (int i = 0; i < otherUsers.Count; ++i)
            {
                UICtrlItemOtherUserList item = _otherUserItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                item.Data = otherUsers[i];
                pos = pos + Vector3.down * item.Height;
            }
            UpdateHasMore();
        }

        private void UpdateHasMore()
        {
            if(AppManager.Instance.ManageData.MyOtherUserMore)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        } 
        #endregion
        #region 事件
        /// <summary>
        /// 加载更多
        /// </summary>
        public void OnMoreHandler()
        {
            // Asks for the next 15 rows after the last loaded uid, using the saved search
            // criteria.
            AppManager.Instance.ManageData.SendMoreSearchResults(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        /// <summary>
        /// 下拉刷新
        /// </summary>
        public void DragRefresh()
        {
            // Reloads the first page of the same search, with the criteria saved by SearchValue.
            ManageManager m = ManageManager.Instance;
            AppManager.Instance.ManageData.SendSearchUserDetails(m.UserAccount, m.UserName, m.UserPhone, m.startTime, m.endTime, m.Reviewed, m.Signed, m.UserGrade, StopLoad);
           _cachedView.ScrollView.DragToRefresh.DragToRefresh("查询结果");
        }

        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // After each load-more, pull-up stays on only while the server reports more pages.
            UpdateHasMore();
        }

        public void OnReturnClickHandler()
        {
            // Cleared before closing, so later pages no longer open this panel.
            ManageManager.Instance.IsSearch = false;
            GUIFrontUIManager.Instance.CloseUI(this, false);
           
              
        }

        /// <summary>
        /// EUIManager打开界面后，按下Android返回键回调
        /// </summary>
        public override void AndroidReturnEvent()
        {
            // The back key is handled like the swipe gesture.
            SwipeLeftEvent();
            
        }

        /// <summary>
        /// 右划手势处理
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
            }
        }


        #endregion
    }


}
