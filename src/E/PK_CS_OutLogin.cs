/*
 * Logout request to exit.action; Encode always returns an empty body.
 */
namespace E
{
    public class PK_CS_OutLogin : BaseHttpRequest
    {

        public PK_CS_OutLogin()
        {
            action = "exit.action";
        }

        public override string Encode()
        {
            return string.Empty;
        }
    }
}
