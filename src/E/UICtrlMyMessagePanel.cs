/*
 * Shows the received messages in a scroll view, drawing them with a pool of at most fifteen reused
 * rows. Open asks MessageData for the next page, and MessageData updates its list and broadcasts
 * "UpdateMyMessageItem", which fills rows from that list. Each frame OnMoveUpdate checks how far
 * the top and second rows have scrolled, then moves a row from one end of the pool to the other
 * and gives it the neighbouring message. Drag-to-refresh clears the rows and asks for the first
 * page, while drag-for-more asks for the page after the last message. All of these paths share
 * pos, upState and downState.
 */
using UnityEngine;
using System.Collections.Generic;


namespace E
{
    [UICtrlBase]
    public class UICtrlMyMessagePanel : UICtrlViewRelateBase<UIViewMyMessagePanel>
    {
        /// <summary>
        /// Once filled, this holds the same list object as MessageData.MyMessageList, so it sees
        /// later pages without copying.
        /// </summary>
        public List<IMessageInfo> itemlist = new List<IMessageInfo>();
        /// <summary>
        /// Pool order matches screen order: index 0 is the top row and the last index is the bottom
        /// row.
        /// </summary>
        private UIItemPool<UICtrlMyMessageList> _myMessagePool = new UIItemPool<UICtrlMyMessageList>();
        
        private bool upState = false;
        private bool downState = false;
        /// <summary>
        /// Y position where the next row added at the bottom goes; it steps down by a row height
        /// for each row placed and up when a row moves to the top.
        /// </summary>
        Vector3  pos = Vector3.zero;

        public override void Awake()
        {
            base.Awake();
            AddListener("UpdateMyMessageItem", UpdateMyMessageItem);
            AddListener("UpdateMoveDown", UpdateMoveDown);
        }
        
        public override bool Init()
        {
            if(!base.Init())
                return false;
            // Rows and panel sit under the message tab host, which is found through
            // MessageManager.Instance.
            _uiTrans.parent = MessageManager.Instance.UITrans;
            _cachedView.uictrl = this;
            // Pulling down runs DragRefresh, and pulling past the end runs OnMoreHandler.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }
        
        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim))
                return false;
            AppManager.Instance.MessageData.SendGetMyMessageList();
            return true;
        }
        
        public override bool Close(bool ignoreAnim)
        {
            if(!base.Close(ignoreAnim))
                return false;
            // Clearing the rows and pos on close makes the next reply lay them out from the top.
            RefurbishPos();
            return true;
        }
        
        public override void Update()
        {
            base.Update();
            if(!_uiPanel || !_isOpen)
                return;
            OnMoveUpdate();
        }
        
        private void UpdateMyMessageItem()
        {
            if(!_isInit || !_isOpen)
                return;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            itemlist = AppManager.Instance.MessageData.MyMessageList;
            int index = 0;
            _myMessagePool.SetActive(false);
            // If the top row still holds a message, refilling starts from that message's position,
            // so the rows keep their place after a page is appended; for example, a top row
            // showing the 11th message starts the fill at index 10.
            if(_myMessagePool.Count > 0 && _myMessagePool.GetItem(0).Data != null)
            {
                foreach(IMessageInfo message in itemlist)
                {
                    if(message.mid == _myMessagePool.GetItem(0).Data.mid)
                    {
                        index = itemlist.IndexOf(message);
                        break;
                    }
                }
            }
            // A first-page reply restarts the fill from the first message at the top of the
            // content.
            if(AppManager.Instance.MessageData.IsInSetUp)
            {
                index = 0;
                pos = Vector3.zero;
            }
            // i counts rows and index counts messages; the loop stops at fifteen rows or at the
            // end of the list.
            for(int i = 0;index < itemlist.Count && i < 15;i ++,index ++ )
            {
                if(i < _myMessagePool.Count)
                {
                    // In set-up, index starts at 0, so itemlist[i] is the same message as
                    // itemlist[index], and every row is placed again from the top.
                    if(AppManager.Instance.MessageData.IsInSetUp)
                    {
                        UICtrlMyMessageList item = _myMessagePool.GetItem(i);
                        item.Data = itemlist[i];
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down * item.Height;
                    }
                    else
                    {
                        UICtrlMyMessageList item = _myMessagePool.GetItem(i);
                        // Only rows that were blank get a new position; rows already placed keep
                        // theirs and just take new data.
                        bool wasBlank = item.Data == null;
                        item.Data = itemlist[index];
                        if(wasBlank)
                        {
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }
                        item.Visible = true;
                    }
                }
                else
                {
                    // The pool grows by one row whenever the list needs more rows than it has, up
                    // to fifteen.
                    UICtrlMyMessageList item = new UICtrlMyMessageList();
                    item.Init(_cachedView.ItemRoot, pos);
                    item.Data = itemlist[index];
                    pos += Vector3.down * item.Height;
                    _myMessagePool.Add(item);
                }
            }
            UpdateHasMore();
            // Clearing the flag here makes later replies keep the current window instead of
            // restarting from the top.
            if(AppManager.Instance.MessageData.IsInSetUp)
                AppManager.Instance.MessageData.IsInSetUp = false;
        }
        
        public void OnMoveUpdate()
        {
            // With fewer than two rows or messages there is nothing to recycle, and the second row
            // is read below (reading a row shows it, even a blank one left from a longer list).
            if(_myMessagePool.Count < 2 || itemlist.Count < 2)
                return;
            // Example: with the scroll view at y 1200 and the top row at y 0, posY is 1200, which
            // is above 1000, so the top row moves to the bottom.
            float posY = _cachedView.ScrollView.transform.localPosition.y + _myMessagePool.GetItem(0).UITrans.localPosition.y;
            if(posY > 1000)
            {
                MoveDown();
            }
            // The bottom row moves to the top once the second row's position, plus 500, falls
            // below the scroll view's origin.
            posY = _cachedView.ScrollView.transform.localPosition.y + _myMessagePool.GetItem(1).UITrans.localPosition.y + 500;
            if(posY < 0)
            {
                if(AppManager.Instance.MessageData.IsInSetUp)
                    return;
                MoveUp();
            }
        }
        
        private void MoveUp()
        {
            if(upState)
            {
                return;
            }
            if(itemlist.Count == 0)
            {
                return;
            }
            if(_myMessagePool.GetItem(0).Data == null)
            {
                return;
            }
            UICtrlMyMessageList bottomItem = _myMessagePool.GetItem(_myMessagePool.Count - 1);  
            UICtrlMyMessageList topItem = _myMessagePool.GetItem(0);  
            // If the top row already shows the first message, there is nothing above it to show.
            if(itemlist.IndexOf(topItem.Data) == 0)
            {
                upState = false;
                return;
            }
            // The bottom row becomes the new top, and its old slot is freed, so pos moves up one
            // row height.
            _myMessagePool.Remove(bottomItem);
            _myMessagePool.Insert(0,bottomItem);
            pos += Vector3.up * bottomItem.Height;
            bottomItem.Data = itemlist[itemlist.IndexOf(topItem.Data) - 1];
            // Example: a top row at y -300 with height 100 puts the moved row at y -200, showing
            // the message before the old top's message.
            bottomItem.UITrans.localPosition = new Vector3(0, topItem.UITrans.localPosition.y + bottomItem.Height);
            // Clearing mCalculatedBounds lets the scroll view recompute its bounds for the moved
            // rows.
            _cachedView.ScrollView.mCalculatedBounds = false;
            upState = false;
            // The bottom row is no longer the last message, so rows may move down again.
            Messenger.Broadcast("UpdateMoveDown");
        }
        
        private void MoveDown()
        {
            if(downState)
            {
                return;
            }
            if(itemlist.Count == 0)
            {
                return;
            }
            // Guards against a second MoveDown while one is in progress; the end-of-list path
            // without more pages leaves it set until a row moves up ("UpdateMoveDown") or
            // RefurbishPos clears it.
            downState = true;
            UICtrlMyMessageList topItem = _myMessagePool.GetItem(0);  
            UICtrlMyMessageList bottomItem = _myMessagePool.GetItem(_myMessagePool.Count - 1);
            bottomItem.Data = (_myMessagePool.GetItem(_myMessagePool.Count - 1).Data);
            // A bottom row that shows the last message, or is blank, has no next message. With
            // more pages, the top row becomes a blank placeholder at pos and pos does not advance;
            // otherwise nothing moves.
            if(itemlist.IndexOf(bottomItem.Data) == itemlist.Count - 1 || bottomItem.Data == null)
            {
                if(AppManager.Instance.MessageData.MyMessageMore)
                {
                    _myMessagePool.Remove(topItem);
                    _myMessagePool.Add(topItem);
                    topItem.Data = null;
                    topItem.UITrans.localPosition = pos;
                    _cachedView.ScrollView.mCalculatedBounds = false;
                    downState = false;
                }
                return;
            }
            _myMessagePool.Remove(topItem);
            _myMessagePool.Add(topItem);
            // Example: a bottom row showing index 14 makes the recycled top row show index 15,
            // placed at pos before pos steps down.
            topItem.Data = itemlist[itemlist.IndexOf(bottomItem.Data) + 1];
            topItem.UITrans.localPosition = pos;
            pos += Vector3.down * topItem.Height;
            _cachedView.ScrollView.mCalculatedBounds = false;
            downState = false;
        }
        
        public void UpdateMoveDown()
        {
            // Only an open, initialized panel clears the guard; a broadcast that arrives while the
            // panel is closed leaves downState as it was.
            if(!_isInit || !_isOpen)
                return;
            downState = false;
        }
        
        /// <summary>
        /// Puts pos and the scroll position back at the top and clears every row's data, which
        /// hides the row; both guards end cleared.
        /// </summary>
        public void RefurbishPos()
        {
            upState = true;
            downState = true;
            pos = Vector3.zero;
            _cachedView.ScrollView.ResetPosition();
            for(int i = 0; i < _myMessagePool.Count; ++ i)
            {
                UICtrlMyMessageList item = _myMessagePool.GetItem(i);
                item.Data = null;
            }
            upState = false;
            downState = false;
        }
        
        private void UpdateHasMore()
        {
            // The more-drag is allowed only while MessageData reports more pages; otherwise the
            // indicator is told there is nothing more to get.
            if(AppManager.Instance.MessageData.MyMessageMore)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }
        
        public void OnMoreHandler()
        {
            // The request starts after the last message's mid, with StopGetMoreLoad as its
            // callback, which finishes the scroll view's load and refreshes the more state.
            AppManager.Instance.MessageData.SendGetMyMessageList(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        
        public void DragRefresh()
        {
            // Asks for the first page again; its reply replaces the list and lays the cleared rows
            // out from the top.
            RefurbishPos();
            HttpNetworkManager.Instance.SendGetMyMessageList(0, StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("我的消息");
        }  
        
        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        
        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        public override void AndroidReturnEvent()
        {
            // Android back goes through the same path as a swipe left.
            SwipeLeftEvent();
        }
        
        public override void SwipeLeftEvent()
        {
            if(!_isOpen)
                return;
        }
    }
}
