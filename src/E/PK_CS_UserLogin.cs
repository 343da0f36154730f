using System.Text;


namespace E
{
    public class PK_CS_UserLogin : BaseHttpRequest
    {
        public string sysId;
        public string account;
        public string mima;
        public PK_CS_UserLogin()
        {
            action = "login.action";
        }

        /// <summary>
        /// Sent in the order systemid, username, password. mima is written under the password key.
        /// The values are escaped, since SendHttpRequest splits the fields on '?', '&amp;' and '='.
        /// </summary>
        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            sendMessage.Append("systemid=");
            sendMessage.Append(System.Uri.EscapeDataString(sysId));
            sendMessage.Append("&username=");
            sendMessage.Append(System.Uri.EscapeDataString(account));
            sendMessage.Append("&password=");
            sendMessage.Append(System.Uri.EscapeDataString(mima));
            return sendMessage.ToString();
        }
    }
}
