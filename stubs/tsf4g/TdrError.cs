// Stands in for tsf4g TDR's TdrError: the result codes of the TDR buffers and records.
namespace tsf4g_tdr_csharp
{
    public class TdrError
    {
        public enum ErrorType
        {
            TDR_NO_ERROR = 0,
            TDR_ERR_INVALID_BUFFER_PARAMETER,
            TDR_ERR_CUTVER_TOO_SMALL,
            TDR_ERR_STR_LEN_TOO_BIG,
            TDR_ERR_STR_LEN_TOO_SMALL,
            TDR_ERR_STR_LEN_CONFLICT,
            TDR_ERR_SHORT_BUF_FOR_READ,
            TDR_ERR_SHORT_BUF_FOR_WRITE,
            TDR_ERR_HAVE_NOT_SET_SIZEINFO
        }
    }
}
