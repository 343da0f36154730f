/*
 * Requests user details from ui.action; the body is always the fixed pair "t=1", whatever state
 * the request holds.
 */
using System.Text;

namespace E
{
    public class PK_CS_GetUserDetails : BaseHttpRequest
    {

        public PK_CS_GetUserDetails()
        {
            action = "ui.action";
        }

        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            sendMessage.Append("t=");
            sendMessage.Append("1");
            return sendMessage.ToString();
        }
    }
}
