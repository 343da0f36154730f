/*
 * Requests chart data from cis.action; it sends no parameters, so Encode returns an empty string.
 */
namespace E
{
    public class PK_CS_GetIndexChartInfo : BaseHttpRequest
    {
        public PK_CS_GetIndexChartInfo()
        {
            action = "cis.action";
        }

        public override string Encode()
        {
            return string.Empty;
        }
    }
}
