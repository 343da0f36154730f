/*
 * Holds the client-side state behind the user-management screens. This state is the home chart
 * list and image, the paged user list shared by both list panels, whether the server reports more
 * pages, and the user picked for the detail view. Request methods clear or read the shared list
 * and call HttpNetworkManager with filters, a cursor uid and a page size. Replies come back
 * through UpdateMyOtherUserList, which merges the page by uid and broadcasts
 * "UpdateMyOtherUserItem" so the open list panels redraw. Search requests read the criteria saved
 * on ManageManager, and Clear resets every field to empty.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;


namespace E
{
    /// <summary>
    /// 用户管理数据
    /// </summary>
    [Serializable]
    public class ManageData : DataBase
    {
        #region 字段
        /// <summary>
        /// Replaced wholesale by each UpdateIndexChartInfo, so it is the very list object the last
        /// chart message carried.
        /// </summary>
        private List<IndexChart> _indexchartlist = new List<IndexChart>();

        private string indexImg;

        /// <summary>
        /// Read directly by both list panels and by every list row through MyOtherUserList. Its
        /// order is the display order and gives each row its 1-based number.
        /// </summary>
        private List<IUserInfo> _myOtherUserList = new List<IUserInfo>();

        /// <summary>
        /// Mirrors the hasMore flag of the last page; the panels read it to enable or stop pull-up
        /// loading.
        /// </summary>
        private bool _myOtherUserMore = false;

        /// <summary>
        /// Set by SendGetUserDetails just before the detail panel opens, and read back by that
        /// panel in its Open.
        /// </summary>
        private IUserInfo _otherUser;

        public bool IsInSetUp;
        #endregion

        #region 属性

        /// <summary>
        /// 获得保存用户首页信息集合
        /// </summary>
        public List<IndexChart> IndexChartList { get { return _indexchartlist; } }

        public string IndexImg { get { return indexImg; } }

        public List<IUserInfo> MyOtherUserList { get { return _myOtherUserList; } }

        public bool MyOtherUserMore { get { return _myOtherUserMore; } }

        public IUserInfo OtherUser { get { return _otherUser; } }
        #endregion
        #region 刷新静态数据
        /// <summary>
        /// 刷新玩家首页信息
        /// </summary>
        public void UpdateIndexChartInfo(PK_SC_GetIndexChart msg)
        {
            // The login UI is closed on every chart reply, before the new data is stored.
            GUIFrontUIManager.Instance.CloseUI<UICtrlLogin>(false);
            // Keeps the message's own list rather than a copy, so Clear later empties that same
            // list object.
            _indexchartlist = msg.infoList;
            indexImg = msg.imageurl;
            // Broadcast only after both fields are stored, so any listener reading them sees the
            // new values.
            Messenger.Broadcast("UpdateIndexChartInfo");
        }
        /// <summary>
        /// 刷新用户列表信息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateMyOtherUserList(PK_SC_GetMyOtherUser msg)
        {
            // A missing page returns early. An empty one still sets hasMore and is broadcast, so
            // the lists show it, but a search with no match opens no result panel.
            if (msg.list == null)
            {
                return;
            }
            if (msg.upOrDown)
            {
                // Once set, IsInSetUp is reset only by Clear.
                IsInSetUp = true;
            }
            List<IUserInfo> OtherUserList = _myOtherUserList;
            // A page flagged upOrDown replaces the list only when its first entry is present. An
            // empty page, or one whose first entry is null, leaves the old entries in place.
            if (msg.upOrDown && msg.list.Count > 0 && msg.list[0] != null)
            {
                OtherUserList.Clear();              
            }
            // Merges by uid: an entry whose uid is already listed is copied into the existing
            // object and keeps its position, and others are appended. Example: the list holds uids
            // 7, 9 and a page brings 9, 12, so 9 is updated in place and the list becomes 7, 9,
            // 12.
            for (int iCnt = 0; iCnt < msg.list.Count; ++iCnt)
            {
                IUserInfo info = msg.list[iCnt];
                bool isadd = true;
                for (int i_Cnt = 0; i_Cnt < OtherUserList.Count; ++i_Cnt)
                {
                    if (OtherUserList[i_Cnt].uid == info.uid)
                    {
                        isadd = false;
                        OtherUserList[i_Cnt].Copy(info);
                        break;
                    }
                }
                if (isadd)
                {
                    OtherUserList.Add(info);
                }
            }
            // While a search is active, any non-empty page opens the result panel, and it does so
            // before the broadcast below.
            if (ManageManager.Instance.IsSearch && msg.list.Count > 0)
            {
                GUIFrontUIManager.Instance.OpenUI<UICtrlSearchDetailsResultPanel>();
            }         
            // Stored before broadcasting, so the panels' UpdateHasMore reads this page's value.
            _myOtherUserMore = msg.hasMore;
            // msg.data carries the header counts; when it is null, the panels skip redrawing.
            Messenger<IUserInfo>.Broadcast("UpdateMyOtherUserItem", msg.data);
        }
        /// <summary>
        /// 获得用户详情
        /// </summary>
        /// <param name="data"></param>
        public void SendGetUserDetails(IUserInfo data)
        {
            // The user must be stored before OpenUI, because the detail panel reads OtherUser
            // during its Open.
            _otherUser  = data;   
            GUIFrontUIManager.Instance.OpenUI<UICtrlUserDetailsPanel>();
        }

        /// <summary>
        /// 查询用户详情
        /// </summary>
        public void SendSearchUserDetails(string UserAccount, string UserName, string UserPhone, string startTime, string endTime, int Reviewed, int Signed,int UserGrade, System.Action action = null)
        {
            // Emptying the list first means the search reply starts from nothing, even when its
            // first entry is null and the reply would not replace the list.
            _myOtherUserList.Clear();
            // First page: cursor 0 and 20 rows.
            HttpNetworkManager.Instance.SendGetMyOtherUserList(UserAccount, UserName, UserPhone, startTime, endTime, Reviewed, Signed, UserGrade, 0, 20, action);
        }


        /// <summary>
        /// 更多查询结果
        /// </summary>
        public void SendMoreSearchResults(System.Action action = null)
        {
            List<IUserInfo> OtherUserList = _myOtherUserList;
            // The cursor is the uid of the last loaded entry, or 0 on an empty list. Example:
            // after a 20-row page ending in uid 4021, this asks for 15 rows from 4021.
            int uid = OtherUserList.Count > 0 ? OtherUserList[OtherUserList.Count - 1].uid : 0;

            // Reuses the criteria SearchValue saved, so later pages match the first search.
            string UserAccount = ManageManager.Instance.UserAccount;
            string UserName = ManageManager.Instance.UserName;
            string UserPhone = ManageManager.Instance.UserPhone;
            string startTime = ManageManager.Instance.startTime;
            string endTime = ManageManager.Instance.endTime;
            int Reviewed = ManageManager.Instance.Reviewed;
            int Signed = ManageManager.Instance.Signed;
            int UserGrade = ManageManager.Instance.UserGrade;

            HttpNetworkManager.Instance.SendGetMyOtherUserList(UserAccount, UserName, UserPhone, startTime, endTime, Reviewed, Signed, UserGrade, uid, 15,action);
        }

        /// <summary>
        /// 响应获取我的下线用户数据
        /// </summary>
        /// <param name="action"></param>
        public void SendGetMyOtherUser(System.Action action = null)
        {
            _myOtherUserList.Clear();
            // Empty text filters and the codes 2, 2 and 5 are the values the search panel maps
            // from "全部", so this asks for the first 20 rows with no filter.
            HttpNetworkManager.Instance.SendGetMyOtherUserList("", "", "", "", "", 2 , 2 , 5, 0, 20, action);
        }
        /// <summary>
        /// 拉更多用户信息
        /// </summary>
        /// <param name="action"></param>
        public void SendGetMoreOtherUser(System.Action action = null)
        {
            List<IUserInfo> OtherUserList = _myOtherUserList;
            // Same cursor rule as SendMoreSearchResults, but with the no-filter criteria and 15
            // rows.
            int uid = OtherUserList.Count > 0 ? OtherUserList[OtherUserList.Count - 1].uid : 0;
            HttpNetworkManager.Instance.SendGetMyOtherUserList("", "", "", "", "", 2, 2, 5, uid, 15, action);
        } 
        #endregion

        #region 公有方法

        /// <summary>
        /// 清理界面显示数据
        /// </summary>
        public override void Clear()
        {
            // Empties in place the list object taken from the last chart message.
            _indexchartlist.Clear();
            indexImg = null;
            _myOtherUserList.Clear();
            _myOtherUserMore = false;
            _otherUser = null;
            IsInSetUp = false;
        }

        #endregion

    }
}
