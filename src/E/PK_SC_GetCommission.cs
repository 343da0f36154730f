/*
 * Decodes a commission list response: each element of list becomes an ICommissionInfo, followed by
 * the paging flags, the total count and allMoney. ProcessMsg then hands the whole response to the
 * commission data store.
 */
using System.Collections.Generic;
using LitJson;


namespace E
{
    [HttpMessagePortal(5)]
    public class PK_SC_GetCommission : BaseHttpResponse
    {
        //数组
        public List<ICommissionInfo> list = new List<ICommissionInfo>();
        //是否还有数据
        public bool hasMore;
        //是否降序排序
        public bool upOrDown;
        //总条数
        public int count;
        //金额
        public string allMoney;
        public override void DecodeJson(JsonData res)
        {
            // Entries are appended, so decoding into an instance that already holds rows adds to
            // them; the keys hasmore and upordown are read in lower case.
            JsonData listData = res["list"];
            for (int i = 0; i < listData.Count; i++)
            {
                var data = new ICommissionInfo();
                data.DecodeJson(listData[i]);
                list.Add(data);
            }
            hasMore = getBool(res, "hasmore");
            upOrDown = getBool(res, "upordown");
            count = getInt(res, "count");
            allMoney = res["allMoney"].ToString();
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.CommissiomData.UpdateMyCommissionList(this);
        }

    }
}
