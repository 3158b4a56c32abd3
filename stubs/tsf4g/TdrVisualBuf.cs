// Stands in for tsf4g TDR's TdrVisualBuf: the text a record's visualize builds.
using System.Text;

namespace tsf4g_tdr_csharp
{
    public class TdrVisualBuf
    {
        internal readonly StringBuilder mText = new StringBuilder();

        public string getVisualBuf()
        {
            return mText.ToString();
        }
    }
}
