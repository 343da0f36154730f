/*
 * Decodes a page of user records into IUserInfo entries, together with the paging flags and three
 * totals. ProcessMsg passes the response to ManageData.UpdateMyOtherUserList.
 */
using System.Collections.Generic;
using LitJson;


namespace E
{
    [HttpMessagePortal(6)]
    public class PK_SC_GetMyOtherUser : BaseHttpResponse
    {
        public IUserInfo data;
        //数组
        public List<IUserInfo> list = new List<IUserInfo>();
        //是否还有更多数据
        public bool hasMore;
        //是否降序排序
        public bool upOrDown;
        private int AllLevel;
        private int OneLevel;
        private int TwoLevel;
        public override void DecodeJson(JsonData res)
        {
            JsonData listData = res["list"];
            for (int i = 0; i < listData.Count; i++)
            {
                var item = new IUserInfo();
                item.DecodeJson(listData[i]);
                list.Add(item);
            }
            hasMore = getBool(res, "hasmore");
            upOrDown = getBool(res, "upordown");
            AllLevel = getInt(res, "allnum");
            OneLevel = getInt(res, "levelone");
            TwoLevel = getInt(res, "leveltwo");
            // data is a fresh IUserInfo used only as a summary: only myUserNum, oneGradeNum and
            // twoGradeNum are set, from allnum, levelone and leveltwo, and every other field keeps
            // its default.
            data = new IUserInfo();
            data.myUserNum = AllLevel;
            data.oneGradeNum = OneLevel;
            data.twoGradeNum = TwoLevel;
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.ManageData.UpdateMyOtherUserList(this);
        }

    }
}
