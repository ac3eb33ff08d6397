/*
 * Outcome of one API call: error flag, error code (-1 unless set), and parsed JSON reply.
 */
using Newtonsoft.Json.Linq;

namespace DASY.UI.Library
{
    public class MethodResult
    {
        public MethodResult()
        {
            ErrorCode = -1;
        }

        public bool Error { get; set; }

        public int ErrorCode { get; set; }

        public JObject Response { get; set; }
    }
}
