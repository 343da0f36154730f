/*
 * Holds the commission screen's state: a paged list of ICommissionInfo, its totals, a has-more
 * flag, the item picked for the detail view and a seven-slot search array. Send methods request
 * pages through HttpNetworkManager, clearing the list first for a new query, and
 * UpdateMyCommissionList appends each returned page and notifies the list or search view. Paging
 * is by the id of the last loaded item, so a first page must be loaded before more can be asked
 * for.
 */
using System;
using System.Collections.Generic;

namespace E
{
    [System.Serializable]
    public class CommissiomData : DataBase
    {
        private List<ICommissionInfo> _myCommissionList = new List<ICommissionInfo>();
        private bool _myCommissionListMore;
        private int _count;
        private string _allmoney;
        /// <summary>
        /// Clear replaces this array rather than emptying it, so references taken earlier keep the
        /// old values.
        /// </summary>
        public string[] _curSearchCommissionDetail = new string[7];

        public bool MyCommissionListMore
        {
            get { return _myCommissionListMore; }
        }

        public List<ICommissionInfo> MyCommissionList
        {
            get { return _myCommissionList; }
        }


        public int Count
        {
            get { return _count; }
        }

        public string AllMoney
        {
            get { return _allmoney; }
        }

        private ICommissionInfo _commissionInfo;

        public ICommissionInfo CommissionInfo
        {
            get { return _commissionInfo; }
        }
        #region send
        /// <summary>
        /// 发送网络请求
        /// </summary>
        /// <param name="action">回调</param>
        public void SendGetCommissiom(Action action = null)
        {
            // Emptied before the request so the reply appends to a fresh list; paging starts at id
            // 0 with pages of 20.
            MyCommissionList.Clear();
            HttpNetworkManager.Instance.SendGetCommissionList(
                String.Empty,
                String.Empty,
                String.Empty,
                String.Empty,
                String.Empty,
                "5", 
                "0", 
                0,
                20,
                action: action);
        }

        public void SendGetMoreCommission(Action action = null)
        {
            // The last loaded item's id is the paging cursor; with an empty list this index
            // throws.
            int lastid = MyCommissionList[MyCommissionList.Count - 1].id;
            HttpNetworkManager.Instance.SendGetCommissionList(
                String.Empty,
                String.Empty,
                String.Empty,
                String.Empty,
                String.Empty,
                "5", 
                "0",
                lastid,
                20,
                action: action);
        }

        public void SendGetSearchCommissionList(string userAccount, string userName, string userPhone, string startTime, string endTime, string userGrade, string showType, int id, int num, Action action = null)
        {
            // A new search empties the list; the More variant below does not, so its reply extends
            // the current results.
            _myCommissionList.Clear();
            HttpNetworkManager.Instance.SendGetCommissionList(userAccount, userName, userPhone, startTime, endTime, userGrade, showType, id, num, action: action);
        }

        public void SendGetMoreSearchCommissionList(string userAccount, string userName, string userPhone, string startTime, string endTime, string userGrade, string showType, int id, int num, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetCommissionList(userAccount, userName, userPhone, startTime, endTime, userGrade, showType, id, num, action: action);
        }

        public void SendGetCommissionDetails(ICommissionInfo data)
        {
            // Stored before the panel opens so the detail panel can read it through
            // CommissionInfo.
            _commissionInfo = data;
            GUIFrontUIManager.Instance.OpenUI<UICtrlUserCommissionDetailsPanel>();
        }

        #endregion


        public void UpdateMyCommissionList(PK_SC_GetCommission msg)
        {
            // A null page leaves the list, totals and hasMore unchanged and broadcasts nothing. An
            // empty one is shown, but a search with no match stays on its form.
            if (msg.list == null)
            {
                return;
            }
            // Items are merged by id within this page only: ids [5, 7, 5] give [5, 7], the first 5
            // updated by Copy from the later one. Ids already in the list are not checked, so the
            // whole merged page is appended.
            List<ICommissionInfo> datas = new List<ICommissionInfo>();
            if (msg.upOrDown && msg.list.Count > 0 && msg.list[0] != null)
            {
                datas.Clear();
            }
            for (int i = 0; i < msg.list.Count; i++)
            {
                ICommissionInfo info = msg.list[i];
                bool breakInfo = true;

                for (int j = 0; j < datas.Count; j++)
                {

                    if (datas[j].id == info.id)
                    {
                        breakInfo = false;
                        datas[j].Copy(info);
                        break;
                    }
                }
                if (breakInfo)
                {
                    datas.Add(info);
                }

            }
            for (int i = 0; i < datas.Count; i++)
            {
                _myCommissionList.Add(datas[i]);
            }
            // Totals and hasMore come from the latest page alone and overwrite earlier values.
            _count = msg.count;
            _allmoney = msg.allMoney;
            _myCommissionListMore = msg.hasMore;
            // CommissionManager.isSearch picks which view is told; a search with results switches
            // to the result screen before the broadcast.
            if (CommissionManager.Instance.isSearch)
            {
                if (msg.list.Count > 0)
                    CommissionManager.Instance.OpenSearchCommissionResultDetail();
                Messenger.Broadcast("UpdateSearchCommissionItem");
            }
            else
            {
                Messenger.Broadcast("UpdateCommissionItem");
            }

        }

        public override void Clear()
        {
            _myCommissionList.Clear();
            _myCommissionListMore = false;
            _count = 0;
            _allmoney = null;
            _curSearchCommissionDetail = new string[7];
            _commissionInfo = null;
        }
    }
}
