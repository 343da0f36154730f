/*
 * Holds one message record: DecodeJson reads its id, title and content from a LitJson object, and
 * Copy takes all three fields from another instance.
 */
using LitJson;

namespace E
{
    public class IMessageInfo : BaseHttpResponse
    {
        //消息ID
        public int mid;
        //标题
        public string title;
        public string content;
        public override void DecodeJson(JsonData res)
        {
            mid = getInt(res, "id");
            title = res["title"].ToString();
            content = res["content"].ToString();
        }

        public void Copy(IMessageInfo ui)
        {
            mid = ui.mid;
            title = ui.title;
            content = ui.content;
        }

    }
}
