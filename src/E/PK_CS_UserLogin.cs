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
        /// </summary>
        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            sendMessage.Append("systemid=");
            sendMessage.Append(sysId);
            sendMessage.Append("&username=");
            sendMessage.Append(account);
            sendMessage.Append("&password=");
            sendMessage.Append(mima);
            return sendMessage.ToString();
        }
    }
}
