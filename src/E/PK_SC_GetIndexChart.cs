/*
 * Decodes chart data: each element of list becomes an IndexChart in infoList, and imgurl fills
 * imageurl. ProcessMsg passes the response to ManageData.UpdateIndexChartInfo.
 */
using System.Collections.Generic;
using LitJson;

namespace E
{
    [HttpMessagePortal(4)]
    public class PK_SC_GetIndexChart : BaseHttpResponse
    {
        public string imageurl;
        public List<IndexChart> infoList = new List<IndexChart>();
        public override void DecodeJson(JsonData res)
        {
            JsonData listData = res["list"];
            // An empty list leaves infoList empty, but imageurl is still read.
            for (int i = 0; i < listData.Count ; i++)
            {
                var data = new IndexChart();
                data.DecodeJson(listData[i]);
                infoList.Add(data);
            }
            imageurl = res["imgurl"].ToString();
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.ManageData.UpdateIndexChartInfo(this);
        }

    }
}
