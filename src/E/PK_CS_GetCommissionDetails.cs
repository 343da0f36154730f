/*
 * Request with an empty action; Encode builds nothing and always returns an empty string.
 */
using System.Text;

namespace E
{
    public class PK_CS_GetCommissionDetails : BaseHttpRequest
    {
        public PK_CS_GetCommissionDetails()
        {
            action = string.Empty;
        }

        public override string Encode()
        {
            StringBuilder sendMessage = new StringBuilder();
            return sendMessage.ToString();
        }
    }
}
