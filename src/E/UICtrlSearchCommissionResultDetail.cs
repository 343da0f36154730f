/*
 * Controller for the search results screen. Open takes the criteria array that the search form
 * stored in CommissiomData. Pull-to-refresh repeats the search from 0, and pull-for-more asks for
 * 20 more after the last listed entry's id. Rows are redrawn from CommissiomData.MyCommissionList,
 * the same list the main panel uses, whenever "UpdateSearchCommissionItem" fires.
 */
using UnityEngine;
using E;
using System.Collections.Generic;


namespace E
{
    [UICtrlBase]
    public class UICtrlSearchCommissionResultDetail : UICtrlViewRelateBase<UIViewSearchCommissionResultDetail>
    {


        /// <summary>
        /// Empty criteria until Open replaces this array with the stored one.
        /// </summary>
        string[] list = new string[7];

        UIItemPool<UICtrlItemCommission> _commissionItemPool = new UIItemPool<UICtrlItemCommission>();

        public UICtrlSearchCommissionResultDetail()
        {

        }

        public override void Awake()
        {
            base.Awake();
            AddListener("UpdateSearchCommissionItem", UpdateSearchCommissionItem);
        }

        public override bool Init()
        {


            if (base.Init() == false)
                return false;

            _uiTrans.parent = CommissionManager.Instance.UITrans;

            _cachedView.uictrl = this;

            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }


        // 下拉刷新
        public void DragRefresh()
        {
            AppManager.Instance.CommissiomData.SendGetSearchCommissionList(list[0], list[1],
                list[2],list[3], list[4], list[5],list[6], 0, 20, StopRefreshLoad);

            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_SendRefreshSearchCommission");
        }

        // 上拉加载
        public void OnMoreHandler()
        {
            // The last entry's id is sent as the starting point. With three entries listed, the id
            // of index 2 is sent.
            int id = AppManager.Instance.CommissiomData.MyCommissionList[AppManager.Instance.CommissiomData.MyCommissionList.Count - 1].id;
            AppManager.Instance.CommissiomData.SendGetMoreSearchCommissionList(list[0], list[1],
                list[2], list[3], list[4], list[5],list[6], id, 20, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }


        public void StopRefreshLoad()
        {

            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();

        }


        public override bool Open(object value, bool ignoreAnim)
        {
            if (base.Open(value, ignoreAnim) == false)
                return false;
            // Takes the criteria array stored by CopyDetail for the search that opened it. Indices
            // 0–6 follow the order written there.
            list = AppManager.Instance.CommissiomData._curSearchCommissionDetail;

            return true;
        }


        public override void Update()
        {
            base.Update();

            if (!_uiPanel || _isOpen == true)
                return;
        }



        /// <summary>
        /// Clears the search flag and goes back to the search form, whose fields are left as they
        /// were.
        /// </summary>
        public void OnReturnClickHandler()
        {
            CommissionManager.Instance.isSearch = false;

            CommissionManager.Instance.OpenSearchCommissionDetail();
        }


        void UpdateSearchCommissionItem()
        {
            if (_isInit == false || _isOpen == false)
                return;

            _cachedView.UserMsg.text = "[5b5b5bff]" + "有效交易共" + "[398deeff]" + AppManager.Instance.CommissiomData.Count
             + "[5b5b5bff]" + "笔" + "[5b5b5b00]" + "空" + "[5b5b5bff]" + "总佣金：" + "[398deeff]" + AppManager.Instance.CommissiomData.AllMoney + "[5b5b5bff]" + "元";

            List<ICommissionInfo> commissions = AppManager.Instance.CommissiomData.MyCommissionList;

            int i = 0;
            _commissionItemPool.SetActive(false);
            Vector3 pos = Vector3.zero;
            for (; i < commissions.Count; i++)
            {
                // Rows are placed the same way as in the main list, 100 units apart and numbered
                // from 1.
                UICtrlItemCommission item = _commissionItemPool.GetItem(i,_cachedView.ItemRoot,pos);
                commissions[i].myId = i + 1;
                item.Data = commissions[i];
                pos = pos + Vector3.down * item.Height;
            }

            // Turned on first, so that UpdateHasMore alone decides whether more can be pulled.
            _cachedView.ScrollView.isCanGetMore = true;
            UpdateHasMore();
            // Runs after every row is placed, so the scroll view uses the new content.
            _cachedView.ScrollView.UpdatePosition();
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
