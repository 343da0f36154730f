/*
 * Reads the numeric info field as the login result, casts it to IResult and lets UITipsManager act
 * on it.
 */
using LitJson;


namespace E
{
    [HttpMessagePortal(3)]
    public class PK_SC_UserLogin : BaseHttpResponse
    {
        private int state;
        public override void DecodeJson(JsonData res)
        {
            state = getInt(res, "info");
        }

        public override void ProcessMsg()
        {
            UITipsManager.Instance.HandlerCommonMsg((IResult)state, string.Empty);
        }
    }
}
