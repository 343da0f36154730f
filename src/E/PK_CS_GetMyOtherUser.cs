using System.Text;

namespace E
{
    public class PK_CS_GetMyOtherUser : BaseHttpRequest
    {
        public string UserAccount;
        public string UserName;
        public string UserPhone;
        public string startTime;
        public string endTime;
        public int Reviewed;
        public int Signed;
        public int UserGrade;
        public int id;
        public int num;
        public PK_CS_GetMyOtherUser()
        {
            action = "su.action";
        }

        /// <summary>
        /// Same layout as PK_CS_GetCommission, but the review, sign and grade filters are ints
        /// under us, ss and ut. An unset filter goes out as 0, not empty. The typed account, name
        /// and phone are escaped.
        /// </summary>
        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            sendMessage.Append("ua=");
            sendMessage.Append(System.Uri.EscapeDataString(UserAccount));
            sendMessage.Append("&un=");
            sendMessage.Append(System.Uri.EscapeDataString(UserName));
            sendMessage.Append("&up=");
            sendMessage.Append(System.Uri.EscapeDataString(UserPhone));
            sendMessage.Append("&begin=");
            sendMessage.Append(startTime);
            sendMessage.Append("&end=");
            sendMessage.Append(endTime);
            sendMessage.Append("&us=");
            sendMessage.Append(Reviewed);
            sendMessage.Append("&ss=");
            sendMessage.Append(Signed);
            sendMessage.Append("&ut=");
            sendMessage.Append(UserGrade);
            sendMessage.Append("&id=");
            sendMessage.Append(id);
            sendMessage.Append("&num=");
            sendMessage.Append(num);
            return sendMessage.ToString();
        }
    }
}
