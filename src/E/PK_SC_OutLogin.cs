/*
 * Logout response whose body is ignored; ProcessMsg only calls InformationData.UpdateOutLogin.
 */
using LitJson;

namespace E
{
    [HttpMessagePortal(9)]
    public class PK_SC_OutLogin : BaseHttpResponse
    {

        public override void DecodeJson(JsonData res)
        {

        }

        public override void ProcessMsg()
        {
            AppManager.Instance.InformationData.UpdateOutLogin();
        }

    }
}
