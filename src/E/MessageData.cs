using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [System.Serializable]
    public class MessageData : DataBase
    {
        public bool IsInSetUp = false;
        //我收到的消息列表
        private List<IMessageInfo> _myMessagelist = new List<IMessageInfo>();
        public List<IMessageInfo> MyMessageList { get { return _myMessagelist; } }

        private bool _myMessageMore = false;
        public bool MyMessageMore { get { return _myMessageMore; } }

        /// <summary>
        /// Requests the page after the last held message by passing its mid; an empty list passes
        /// 0, which asks for the first page.
        /// </summary>
        public void SendGetMyMessageList(System.Action action = null)
        {
            List<IMessageInfo> list = _myMessagelist;
            int mid = list.Count > 0 ? list[list.Count - 1].mid : 0;
            HttpNetworkManager.Instance.SendGetMyMessageList(mid, action);
        }
        //我收到的消息
        public void UpdateMyMessage(PK_SC_GetMyMessageList msg)
        {
            // A missing page leaves the list, the more flag and listeners untouched. An empty one
            // keeps the list but sets the more flag and is broadcast, so a reopened list shows it.
            if(msg.list == null)
                return;
            // An upOrDown page replaces the list and marks the next view rebuild as a fresh layout
            // from the top.
            if(msg.upOrDown)
                IsInSetUp = true;
            List<IMessageInfo> list = _myMessagelist;
            if(msg.upOrDown && msg.list.Count > 0 && msg.list[0] != null)
            {
                list.Clear();
            }
            // Merge by mid: a message already held is updated in place through Copy, otherwise it
            // is appended, so repeated pages never duplicate entries.
            for(int i = 0; i < msg.list.Count; i++)
            {
                IMessageInfo item = msg.list[i];
                bool isAdd = true;
                for(int j = 0; j < list.Count; j++)
                {
                    if(list[j].mid == item.mid)
                    {
                        isAdd = false;
                        list[j].Copy(item);
                        break;
                    }
                }
                if(isAdd)
                {
                    list.Add(item);
                }
            }
            // The more flag follows the latest page.
            this._myMessageMore = msg.hasmore;
            Messenger.Broadcast("UpdateMyMessageItem");
        }

        public override void Clear()
        {
            IsInSetUp = false;
            _myMessagelist.Clear();
            _myMessageMore = false;
        }
    }
}
