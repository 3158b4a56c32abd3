// Stands in for tsf4g TDR's TdrBufUtil: prints one field as "indent name: value" and the separator.
using System.Text;

namespace tsf4g_tdr_csharp
{
    public class TdrBufUtil
    {
        public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char separator, string name, string format, params object[] args)
        {
            buf.mText.Append(' ', indent).Append(name).Append(": ").AppendFormat(format, args).Append(separator);
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public static TdrError.ErrorType printString(ref TdrVisualBuf buf, int indent, char separator, string name, byte[] str)
        {
            return printVariable(ref buf, indent, separator, name, "{0}", Encoding.UTF8.GetString(str, 0, TdrTypeUtil.cstrlen(str)));
        }
    }
}
