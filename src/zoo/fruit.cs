/*
 * Holds four unsigned 32-bit values and converts them to and from byte buffers as a fixed 16-byte
 * sequence, in the order dwLevel, dwAttack, dwCost, dwLevel2. pack and unpack share that order.
 * load reads the same sequence but first calls disableEndian on the buffer. visualize prints the
 * same fields as decimals. Each byte-array overload checks the array and size, wraps it in a TDR
 * buffer, and forwards to the overload that takes the buffer object.
 */
namespace zoo
{
   public class Fruit : tsf4g_csharp_interface
   {
      /// <summary>
      /// Nothing to allocate: every field is a uint and starts at 0.
      /// </summary>
      public Fruit()
      {
      }

      /// <summary>
      /// Both bounds are 1, so every cutVer passed to pack, unpack or load ends up as 1.
      /// </summary>
      public static readonly uint BASEVERSION = 0x00000001;
      public static readonly uint CURRVERSION = 0x00000001;
      /// <summary>
      /// This does no work and reports success.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         return tdr_ret;
      }
      /// <summary>
      /// Rejects a null or empty array, or a size beyond its length. buffer and usedSize are
      /// updated only when pack succeeds, so a failed call leaves usedSize untouched.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if((null == buffer) || (0 == buffer.GetLength(0)) || size > buffer.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }
         tsf4g_tdr_csharp.TdrWriteBuf tmpBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = this.pack(ref tmpBuf, cutVer);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == tdr_ret)
         {
            buffer = tmpBuf.getBeginPtr();
            usedSize = tmpBuf.getUsedSize();
         }
         return tdr_ret;
      }

      public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         // A cutVer of 0, or one above CURRVERSION, is treated as current. Example: 0 or 9 becomes
         // 1, after which the minimum check passes.
         if((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         // These are four fixed-size writes with no prefixes, so a successful pack adds 4 × 4 = 16
         // bytes. A write error returns at once, with the earlier values already in destBuf.
         tdr_ret = destBuf.writeUInt32(dwLevel);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = destBuf.writeUInt32(dwAttack);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = destBuf.writeUInt32(dwCost);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = destBuf.writeUInt32(dwLevel2);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         return tdr_ret;
      }


      /// <summary>
      /// usedSize is set whether or not unpack succeeds, so after an error it shows how many bytes
      /// were consumed.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if((null == buffer) || (0 == buffer.GetLength(0)) || size > buffer.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }
         tsf4g_tdr_csharp.TdrReadBuf tmp_src_buf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = this.unpack(ref tmp_src_buf, cutVer);
         usedSize = tmp_src_buf.getUsedSize();

         return tdr_ret;
      }
      public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         if((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }

         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         // Reads go straight into the fields in pack's order. If a read fails, the earlier fields
         // keep their newly read values.
         tdr_ret = srcBuf.readUInt32(ref this.dwLevel);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = srcBuf.readUInt32(ref this.dwAttack);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = srcBuf.readUInt32(ref this.dwCost);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = srcBuf.readUInt32(ref this.dwLevel2);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         return tdr_ret;
      }
      /// <summary>
      /// This is the same wrapper logic as unpack, but it forwards to load.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if((null == buffer) || (0 == buffer.GetLength(0)) || size > buffer.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }
         tsf4g_tdr_csharp.TdrReadBuf tmp_src_buf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = this.load(ref tmp_src_buf, cutVer);
         usedSize = tmp_src_buf.getUsedSize();

         return tdr_ret;
      }
      public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
      {
         // disableEndian is applied to srcBuf before the version check, so it takes effect even
         // when load returns early.
         srcBuf.disableEndian();
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         if((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }

         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         // Same 16-byte order as unpack, with no extra checks.
         tdr_ret = srcBuf.readUInt32(ref this.dwLevel);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = srcBuf.readUInt32(ref this.dwAttack);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = srcBuf.readUInt32(ref this.dwCost);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = srcBuf.readUInt32(ref this.dwLevel2);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         return tdr_ret;
      }

      /// <summary>
      /// The text is copied out even when rendering fails, so buffer may be partial.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
      {
         tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = visualize(ref destBuf, indent, separator);
         buffer = destBuf.getVisualBuf();
         return tdr_ret;
      }

      public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
      {
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         // Each field is printed as a decimal in wire order. The first failing print stops the
         // rest.
         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwLevel]", "{0:d}", dwLevel);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwAttack]", "{0:d}", dwAttack);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwCost]", "{0:d}", dwCost);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwLevel2]", "{0:d}", dwLevel2);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         return tdr_ret;
      }

      /// <summary>
      /// These public fields are read and written in place, in declaration order, by pack, unpack,
      /// load and visualize.
      /// </summary>
      public uint dwLevel;

      public uint dwAttack;

      public uint dwCost;

      public uint dwLevel2;

      /// <summary>
      /// Forwards to the overload below, which decides the result. Unlike the other wrappers, this
      /// one makes no null check on buffer.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
      {
         if((0 == buffer.GetLength(0)) || size > buffer.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }
         tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = this.getSizeInfo(srcBuf, ref sizeInfo);
         return tdr_ret;
      }
      /// <summary>
      /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
      {
         return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
      }
   }
}
