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
        /// The text is appended as it is, like the other requests' values.
        /// </summary>
        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            sendMessage.Append("content=");
            sendMessage.Append(content);
            return sendMessage.ToString();
        }
    }
}
