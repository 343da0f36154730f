using System.Text;

namespace E
{
    public class PK_CS_GetCommission : BaseHttpRequest
    {
        public string userAccount;
        public string userName;
        public string userPhone;
        public string startTime;
        public string endTime;
        public string userGrade;
        public string showType;
        public int id;
        public int num;
        public PK_CS_GetCommission()
        {
            action = "sbi.action";
        }

        /// <summary>
        /// Keys are written in a fixed order; the typed account, name and phone are escaped, the
        /// other values appended as they are. A null string yields an empty value such as
        /// "begin=&amp;end=". id and num are always sent, 0 included.
        /// </summary>
        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            sendMessage.Append("ua=");
            sendMessage.Append(System.Uri.EscapeDataString(userAccount));
            sendMessage.Append("&un=");
            sendMessage.Append(System.Uri.EscapeDataString(userName));
            sendMessage.Append("&up=");
            sendMessage.Append(System.Uri.EscapeDataString(userPhone));
            sendMessage.Append("&begin=");
            sendMessage.Append(startTime);
            sendMessage.Append("&end=");
            sendMessage.Append(endTime);
            sendMessage.Append("&st=");
            sendMessage.Append(showType);
            sendMessage.Append("&ut=");
            sendMessage.Append(userGrade);
            sendMessage.Append("&id=");
            sendMessage.Append(id);
            sendMessage.Append("&num=");
            sendMessage.Append(num);
            return sendMessage.ToString();
        }
    }
}
