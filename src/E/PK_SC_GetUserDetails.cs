/*
 * Decodes the user object nested under ru into info, and ProcessMsg passes the response to
 * InformationData.UpdateUserDetails.
 */
using LitJson;

namespace E
{
    [HttpMessagePortal(7)]
    public class PK_SC_GetUserDetails : BaseHttpResponse
    {
        public IUserInfo info = new IUserInfo();

        public override void DecodeJson(JsonData res)
        {
            info.DecodeJson(res["ru"]);
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.InformationData.UpdateUserDetails(this);
        }

    }
}
