// Stands in for tsf4g TDR's TdrTypeUtil: C string length in a byte array.
using System;

namespace tsf4g_tdr_csharp
{
    public class TdrTypeUtil
    {
        /// <summary>
        /// Bytes before the first zero, or the whole array when it has none.
        /// </summary>
        public static int cstrlen(byte[] str)
        {
            int len = Array.IndexOf(str, (byte)0);
            return len < 0 ? str.Length : len;
        }
    }
}
