/*
 * Holds one commission record decoded from a LitJson object. DecodeJson maps the server keys onto
 * the fields, mostly as strings, and joins the start and end times into date with 到 between them.
 * Copy transfers the decoded values from another instance.
 */
using LitJson;

namespace E
{
    public class ICommissionInfo : BaseHttpResponse
    {
        //id
        public int id;
        public int myId;
        public int count;
        //总佣金
        public string allMoney;
        //用户账号
        public string userAccount;
        //用户姓名
        public string userName;
        //手机号
        public string userPhone;
        //用户等级
        public string userGrade;
        //日期
        public string date;
        public string dateStar;
        public string dateEnd;
        //收费人
        public string chargePeopel;
        //佣金
        public string money;
        public override void DecodeJson(JsonData res)
        {
            id = getInt(res, "id");
            userAccount = res["tranUserAcc"].ToString();
            userName = res["tranUserName"].ToString();
            userPhone = res["userPhone"].ToString();
            userGrade = res["tranUserType"].ToString();
            dateStar = res["time"].ToString();
            dateEnd = res["endTime"].ToString();
            // Times A and B give "A到B"; the two parts are also kept separately in dateStar and
            // dateEnd.
            date = dateStar + "到" + dateEnd;
            chargePeopel = res["broUserName"].ToString();
            money = res["bro"].ToString();
        }

        /// <summary>
        /// myId, count and allMoney are not copied, so this instance keeps its own values for them.
        /// </summary>
        public void Copy(ICommissionInfo ui)
        {
            id = ui.id;
            userAccount = ui.userAccount;
            userName = ui.userName;
            userPhone = ui.userPhone;
            userGrade = ui.userGrade;
            date = ui.date;
            dateStar = ui.dateStar;
            dateEnd = ui.dateEnd;
            chargePeopel = ui.chargePeopel;
            money = ui.money;
        }

    }
}
