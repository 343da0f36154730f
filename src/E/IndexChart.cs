/*
 * Holds one chart point: the server's day text and its count, decoded from LitJson.
 */
using LitJson;

namespace E
{
    public class IndexChart : BaseHttpResponse
    {
        public string time;
        public int count;
        public override void DecodeJson(JsonData res)
        {
            time = res["day"].ToString();
            count = getInt(res, "count");
        }
    }
}
