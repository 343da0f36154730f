/*
 * Holds one user record decoded from a LitJson object. DecodeJson maps the server keys onto the
 * fields, reading text values with ToString and counts with the base getInt helper. Copy fills
 * this instance from another one, field by field.
 */
using LitJson;

namespace E
{
    public class IUserInfo : BaseHttpResponse
    {
        //用户ID
        public int uid;
        //用户账号
        public string userAccount;
        //用户姓名
        public string userName;
        //手机号
        public string userPhone;
        //用户等级
        public string userGrade;
        //推荐人账号
        public string recommendAccount;
        //账号开通时间
        public string accountTime;
        //审核状态
        public string reviewedState;
        //签单状态
        public string signedState;
        //我的人数
        public int myUserNum;
        //一级人数
        public int oneGradeNum;
        //二级人数
        public int twoGradeNum;
        //未审核人数
        public int unReviewedNum;
        //未签单人数
        public int unSignedNum;
        //ag
        public string ag;
        public override void DecodeJson(JsonData res)
        {
            uid = getInt(res, "id");
            userAccount = res["userAccount"].ToString();
            userName = res["userName"].ToString();
            userPhone = res["userPhone"].ToString();
            userGrade = res["userType"].ToString();
            // The server key names differ from the field names: comAcc fills recommendAccount,
            // createTime fills accountTime, userState fills reviewedState and signState fills
            // signedState.
            recommendAccount = res["comAcc"].ToString();
            accountTime = res["createTime"].ToString();
            reviewedState = res["userState"].ToString();
            signedState = res["signState"].ToString();
            // userCount, user1Count and user2Count fill myUserNum, oneGradeNum and twoGradeNum;
            // userACount and userSCount fill unReviewedNum and unSignedNum.
            myUserNum = getInt(res, "userCount");
            oneGradeNum = getInt(res, "user1Count");
            twoGradeNum = getInt(res, "user2Count");
            unReviewedNum = getInt(res, "userACount");
            unSignedNum = getInt(res, "userSCount");
            ag = res["ag"].ToString();
        }

        /// <summary>
        /// ag is not copied, so this instance keeps its own value for it.
        /// </summary>
        public void Copy(IUserInfo ui)
        {
            uid = ui.uid;
            userAccount = ui.userAccount;
            userName = ui.userName;
            userPhone = ui.userPhone;
            userGrade = ui.userGrade;
            recommendAccount = ui.recommendAccount;
            accountTime = ui.accountTime;
            reviewedState = ui.reviewedState;
            signedState = ui.signedState;
            myUserNum = ui.myUserNum;
            oneGradeNum = ui.oneGradeNum;
            twoGradeNum = ui.twoGradeNum;
            unReviewedNum = ui.unReviewedNum;
            unSignedNum = ui.unSignedNum;
        }

    }
}
