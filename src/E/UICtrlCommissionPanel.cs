/*
 * Controller for the commission list screen. Open asks CommissiomData for the first page. The list
 * is drawn when the "UpdateCommissionItem" event fires, which Awake listens for. Init wires the
 * scroll view's pull-to-refresh and pull-for-more actions; their callbacks end the loading state
 * and update whether more pages can be pulled. Rows come from a pool and are stacked downward by
 * each row's height.
 */
using UnityEngine;
using E;

namespace E
{
    [UICtrlBase]
    public class UICtrlCommissionPanel : UICtrlViewRelateBase<UIViewCommissionPanel>
    {

        /// <summary>
        /// Rows are reused by index; they are all hidden before a redraw and the needed ones
        /// fetched again.
        /// </summary>
        UIItemPool<UICtrlItemCommission> _commissionItemPool = new UIItemPool<UICtrlItemCommission>();

        public UICtrlCommissionPanel()
        {

        }

        public override void Awake()
        {
            base.Awake();
            AddListener("UpdateCommissionItem", UpdateCommissionItem);
        }

        public override bool Init()
        {
            if (base.Init() == false)
                return false;

            // Parents the panel under CommissionManager's UI transform, as the other commission
            // screens do.
            _uiTrans.parent = CommissionManager.Instance.UITrans;

            _cachedView.uictrl = this;

            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;

            return true;
        }

        public override bool Close(bool ignoreAnim = false)
        {
            return base.Close(ignoreAnim);
        }

        // 下拉刷新
        public void DragRefresh()
        {
            // StopRefreshLoad runs when the reply arrives and ends the refresh animation.
            AppManager.Instance.CommissiomData.SendGetCommissiom(StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_SendRefreshCommissionList");
        }

        // 上拉加载
        public void OnMoreHandler()
        {
            AppManager.Instance.CommissiomData.SendGetMoreCommission(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
          
        }

        public void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // Updates whether further pages can be pulled once this page is in.
            UpdateHasMore();
        }

        private void UpdateHasMore()
        {
            if (AppManager.Instance.CommissiomData.MyCommissionListMore)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (base.Open(value, ignoreAnim) == false)
                return false;


            // No callback, since opening starts no drag-loading state that would need ending.
            AppManager.Instance.CommissiomData.SendGetCommissiom(null);
            return true;
        }

        public override void Update()
        {
            base.Update();
        }

        void UpdateCommissionItem()
        {
            // Events that arrive before Init or while the panel is closed are ignored.
            if (_isInit == false || _isOpen == false)
                return;

            // Summary label built with colour tags from CommissiomData's count and total money.
            _cachedView.UserMsg.text = "[5b5b5bff]"+ "有效交易共" + "[398deeff]" + AppManager.Instance.CommissiomData.Count 
                + "[5b5b5bff]" + "笔"+"[5b5b5b00]" + "空" +"[5b5b5bff]" + "总佣金："+"[398deeff]" +AppManager.Instance.CommissiomData.AllMoney+"[5b5b5bff]" + "元";

            System.Collections.Generic.List<ICommissionInfo> commissions = AppManager.Instance.CommissiomData.MyCommissionList;
            _commissionItemPool.SetActive(false);

            int i = 0;
            Vector3 pos = Vector3.zero;
            // Height is 100, so rows sit at y 0, -100, -200 and so on. myId numbers them from 1
            // for display.
            for (; i < commissions.Count; i++)
            {
                UICtrlItemCommission item = _commissionItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                commissions[i].myId = i + 1;
                item.Data = commissions[i];
                pos = pos + Vector3.down * item.Height;
            }
            // Every page, the first and a reload too, tells whether there are more.
            UpdateHasMore();

        }

        public void OnSearchClickHandler()
        {
            CommissionManager.Instance.OpenSearchCommissionDetail();

        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
             
            }
        }

    }
}
