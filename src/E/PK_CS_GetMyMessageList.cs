/*
 * Message-list request whose body holds only the id field, so id 20 encodes as "id=20"; its action
 * is empty.
 */
using System.Text;

namespace E
{
    public class PK_CS_GetMyMessageList : BaseHttpRequest
    {
        public int id;
        public PK_CS_GetMyMessageList()
        {
            action = string.Empty;
        }

        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            sendMessage.Append("id=");
            sendMessage.Append(id);
            return sendMessage.ToString();
        }
    }
}
