using System.Text;

namespace E
{
    public class PK_CS_Proposal : BaseHttpRequest
    {
        public string content;
        public PK_CS_Proposal()
        {
            action = "proposal.action";
        }

        /// <summary>
        /// The free text is escaped, since SendHttpRequest splits the fields on '?', '&amp;' and '='.
        /// </summary>
        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            sendMessage.Append("content=");
            sendMessage.Append(System.Uri.EscapeDataString(content));
            return sendMessage.ToString();
        }
    }
}
