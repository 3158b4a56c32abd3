/*
 * Declares the contract for types that pack to and unpack from byte arrays or tsf4g_tdr_csharp
 * buffers, load, render themselves as text and read a size value; every operation returns a
 * TdrError.ErrorType.
 */
namespace zoo
{
    public interface tsf4g_csharp_interface
    {
        tsf4g_tdr_csharp.TdrError.ErrorType construct();

        /// <summary>
        /// The array forms pair the buffer with an explicit size and pass usedSize by ref, so the
        /// caller's counter can be read and updated.
        /// </summary>
        tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer);//数组方式

        tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer);//流方式

        tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer);//数组方式
            
        tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer);//流方式

        tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer);

        tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer);

        tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator);//数组方式

        tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator);//流方式

        tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo);

        /// <summary>
        /// Unlike unpack and load, this overload takes TdrReadBuf without ref, so an implementation
        /// cannot replace the caller's buffer variable; the result comes back through sizeInfo.
        /// </summary>
        tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo);
    }
}
