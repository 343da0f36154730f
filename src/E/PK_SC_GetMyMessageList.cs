/*
 * Decodes a page of messages into IMessageInfo entries plus the paging flags, and ProcessMsg
 * forwards the response to MessageData.UpdateMyMessage.
 */
using System.Collections.Generic;
using LitJson;

namespace E
{
    [HttpMessagePortal(8)]
    public class PK_SC_GetMyMessageList : BaseHttpResponse
    {
        //数组
        public List<IMessageInfo> list = new List<IMessageInfo>();
        public bool hasmore;
        public bool upOrDown;
        public override void DecodeJson(JsonData res)
        {
            JsonData listData = res["list"];
            for (int i = 0; i < listData.Count; i++)
            {
                var data = new IMessageInfo();
                data.DecodeJson(listData[i]);
                list.Add(data);
            }
            hasmore = getBool(res, "hasmore");
            // This response reads the key upOrDown in mixed case, unlike the lower-case upordown
            // that the commission and user list responses read.
            upOrDown = getBool(res, "upOrDown");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MessageData.UpdateMyMessage(this);
        }

    }
}
