/*
 * Shows the paged user list of the management screen. Open resets the scroll view and asks
 * ManageData for the first page. Each reply arrives as an "UpdateMyOtherUserItem" broadcast, which
 * redraws every row from the shared MyOtherUserList along with the header counts. Pull-down
 * refresh and pull-up load-more call into ManageData with callbacks that end the scroll view's
 * loading state. The load-more callback also re-reads whether more pages exist.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 我的下线用户界面
    /// </summary>
    [UICtrlBase]
    public class UICtrlOtherUserPanel : UICtrlViewRelateBase<UIViewOtherUserPanel>
    {
        #region 字段
        /// <summary>
        /// 用户列表项对象池
        /// </summary>
        private UIItemPool<UICtrlItemOtherUserList> _otherUserItemPool = new UIItemPool<UICtrlItemOtherUserList>();

        private IUserInfo user;


        #endregion
        #region 接口
        public override void Awake()
        {
            base.Awake();
            // Subscribed once; replies arriving before Init or while the panel is closed are
            // ignored by the handler.
            this.AddListener<IUserInfo>("UpdateMyOtherUserItem", UpdateMyOtherUserItem);
        }

        public override bool Init()
        {
            if (!base.Init()) { return false; }
            // Parented under the manager's transform, inside the management screen's hierarchy.
            _uiTrans.parent = ManageManager.Instance.UITrans;
            _cachedView.uictrl = this;
            // The scroll view calls these on pull-down and on pull-up.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) { return false; }
            _cachedView.ScrollView.ResetPosition();
            if (user != null)
            {
                UpdateMyOtherUserItem(user);
            }
            // Clears the shared list and requests the first 20 rows; drawing waits for the reply's
            // broadcast.
            AppManager.Instance.ManageData.SendGetMyOtherUser();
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
            // Only an initialized, open panel redraws, and a reply without header data redraws
            // nothing.
            if (!_isInit || !_isOpen || data == null) { return; }
            // The colour tags are eight hex digits, RGBA. The "空" pieces end in 00, so they render
            // transparent and act as spacing.
            _cachedView.MyUserNum.text = "[5b5b5bff]共有用户[398deeff]" + data.myUserNum + "[5b5b5bff]人[5b5b5b00]空[5b5b5bff]一级代理[398deeff]" + data.oneGradeNum + "[5b5b5b00]空[5b5b5bff]二级代理[398deeff]" + data.twoGradeNum + "[5b5b5bff]人";
            // Hides the pull indicator now that data has arrived.
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<IUserInfo> otherUsers = AppManager.Instance.ManageData.MyOtherUserList;
            Vector3 pos = new Vector3();
            // Every pooled row is hidden first, then rows are reused by index; rows past the list
            // length stay hidden.
            _otherUserItemPool.SetActive(false);
            for (int i = 0; i < otherUsers.Count; ++i)
            {
                UICtrlItemOtherUserList item = _otherUserItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                item.Data = otherUsers[i];
                // Rows stack downward by Height: row 0 sits at y 0, row 1 at -100 and row 2 at
                // -200.
                pos = pos + Vector3.down * item.Height;
            }
            // Every page, the first and a reload too, tells whether there are more.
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

        public void OnSearchClickHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlSearchUserDetailsPanel>();
        }

        /// <summary>
        /// 加载更多
        /// </summary>
        public void OnMoreHandler()
        {
            // Asks for the next 15 rows after the last loaded uid, with StopGetMoreLoad passed as
            // the request's callback.
            AppManager.Instance.ManageData.SendGetMoreOtherUser(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        /// <summary>
        /// 下拉刷新
        /// </summary>
        public void DragRefresh()
        {
            // Reloads from the first page, with StopLoad passed as the callback that ends the
            // refresh state.
            AppManager.Instance.ManageData.SendGetMyOtherUser(StopLoad);
           _cachedView.ScrollView.DragToRefresh.DragToRefresh("用户管理");
        }

        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // Re-reads MyOtherUserMore so that pull-up is turned off after the last page.
            UpdateHasMore();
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
