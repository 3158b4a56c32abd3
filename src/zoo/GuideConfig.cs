/*
 * Holds one guide record, an int32 step and five text fields kept in 256-byte zero-terminated
 * arrays, and converts it between memory and byte buffers. pack writes the step and then each
 * string after a 4-byte size slot, which is filled in once the string's bytes are written. unpack
 * reads that same layout and rejects any size that disagrees with the string's own terminator.
 * load reads a different layout, with each string as a fixed 256-byte block and no prefix.
 * visualize renders the fields as text. Each byte-array overload checks the array, wraps it in a
 * TDR buffer and forwards to its sibling.
 */
namespace zoo
{
   /// <summary>
   /// The fields are public and the read methods write into them directly, so a caller can see a
   /// half-updated record after a failed unpack or load.
   /// </summary>
   public class GuideConfig : tsf4g_csharp_interface
   {
      /// <summary>
      /// Each string array gets 256 bytes. That matches the limit pack enforces (at most 255
      /// characters plus the terminator) and the block size load reads, and unpack checks each
      /// incoming size against the array's actual length.
      /// </summary>
      public GuideConfig()

      {
   szKeyWord = new byte[256];
   szMask = new byte[256];
   szDialog = new byte[256];
   szAnimation = new byte[256];
   szOperation = new byte[256];

      }

      /// <summary>
      /// These are the lowest and highest versions this record accepts. Both are 1, so every cutVer
      /// request ends up as 1 (see pack).
      /// </summary>
      public static readonly uint BASEVERSION = 0x00000001;
      public static readonly uint CURRVERSION = 0x00000001;
      /// <summary>
      /// Nothing to set up: this does no work and reports success, and the fields keep what the
      /// constructor gave them.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType construct()
      {
         tsf4g_tdr_csharp.TdrError.ErrorType tdr_ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
         return tdr_ret;
      }
      /// <summary>
      /// Rejects a null or empty array, or a size larger than the array, before wrapping it for
      /// writing. buffer and usedSize are reassigned only on success, so after an error usedSize
      /// still holds the caller's value.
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
         // A cutVer of 0, or one above CURRVERSION, means the current version. Example: 0 becomes
         // 1, 7 becomes 1, and 1 stays 1. With both bounds at 1, the following check then passes
         // for every input.
         if((0 == cutVer) || (CURRVERSION < cutVer))
         {
            cutVer = CURRVERSION;
         }
         if (BASEVERSION > cutVer)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
         // Wire order is iStep, szKeyWord, szMask, szDialog, szAnimation, szOperation, and each
         // string is preceded by its 4-byte size. unpack reads in exactly this order, so the two
         // must change together.
         tdr_ret = destBuf.writeInt32(iStep);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         // Records where the size slot starts; reserve takes the 4 bytes now, and the slot is
         // written only after the string's byte count is known.
         int szKeyWord_indirect = destBuf.getUsedSize();
         tdr_ret = destBuf.reserve(4);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         // This is the offset just past the slot. The stored size is measured from here, so it
         // counts the string bytes plus the terminator but not the slot itself.
         int szKeyWord_indirect_used_size = destBuf.getUsedSize();
         int szKeyWord_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szKeyWord);
         // A length of 256 or more leaves no room for the terminator within the 256-byte layout,
         // so the whole pack stops here.
         if(szKeyWord_len >= 256)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }
         // Only the len bytes before the first zero are written, followed by one explicit zero
         // byte, so the array's trailing bytes are not sent.
         tdr_ret = destBuf.writeCString(szKeyWord, szKeyWord_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = destBuf.writeUInt8(0);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         // Example: szKeyWord holding "abc" gives len 3 and writes 3 bytes plus the zero, so the
         // size is 4 and the slot receives 4. An empty string stores 1.
         int szKeyWord_size = destBuf.getUsedSize() - szKeyWord_indirect_used_size;
         // Fills the reserved slot at its recorded offset. unpack requires this value to equal
         // cstrlen + 1.
         tdr_ret = destBuf.writeUInt32((uint) szKeyWord_size, szKeyWord_indirect);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         // The next four strings repeat the same reserve, write and fill steps. An error on any of
         // them returns at once, leaving the earlier fields already written in destBuf.
         int szMask_indirect = destBuf.getUsedSize();
         tdr_ret = destBuf.reserve(4);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szMask_indirect_used_size = destBuf.getUsedSize();
         int szMask_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szMask);
         if(szMask_len >= 256)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }
         tdr_ret = destBuf.writeCString(szMask, szMask_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = destBuf.writeUInt8(0);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szMask_size = destBuf.getUsedSize() - szMask_indirect_used_size;
         tdr_ret = destBuf.writeUInt32((uint) szMask_size, szMask_indirect);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szDialog_indirect = destBuf.getUsedSize();
         tdr_ret = destBuf.reserve(4);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szDialog_indirect_used_size = destBuf.getUsedSize();
         int szDialog_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szDialog);
         if(szDialog_len >= 256)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }
         tdr_ret = destBuf.writeCString(szDialog, szDialog_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = destBuf.writeUInt8(0);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szDialog_size = destBuf.getUsedSize() - szDialog_indirect_used_size;
         tdr_ret = destBuf.writeUInt32((uint) szDialog_size, szDialog_indirect);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szAnimation_indirect = destBuf.getUsedSize();
         tdr_ret = destBuf.reserve(4);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szAnimation_indirect_used_size = destBuf.getUsedSize();
         int szAnimation_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAnimation);
         if(szAnimation_len >= 256)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }
         tdr_ret = destBuf.writeCString(szAnimation, szAnimation_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = destBuf.writeUInt8(0);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szAnimation_size = destBuf.getUsedSize() - szAnimation_indirect_used_size;
         tdr_ret = destBuf.writeUInt32((uint) szAnimation_size, szAnimation_indirect);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szOperation_indirect = destBuf.getUsedSize();
         tdr_ret = destBuf.reserve(4);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szOperation_indirect_used_size = destBuf.getUsedSize();
         int szOperation_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOperation);
         if(szOperation_len >= 256)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }
         tdr_ret = destBuf.writeCString(szOperation, szOperation_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = destBuf.writeUInt8(0);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szOperation_size = destBuf.getUsedSize() - szOperation_indirect_used_size;
         tdr_ret = destBuf.writeUInt32((uint) szOperation_size, szOperation_indirect);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         return tdr_ret;
      }


      /// <summary>
      /// Uses the same parameter checks as pack. Unlike pack, usedSize is set even when unpack
      /// fails, so it reports how far reading got before the error.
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
         // Values are read straight into the fields, so a failure partway leaves the earlier
         // fields overwritten and the later ones unchanged.
         tdr_ret = srcBuf.readInt32(ref this.iStep);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         uint szKeyWord_len = 0;
         // This is the size prefix written by pack: the string bytes plus the terminator.
         tdr_ret = srcBuf.readUInt32(ref szKeyWord_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         // Three checks come before reading: the bytes must be left in the buffer, they must fit
         // the target array, and there must be at least one byte for the terminator. A size of 0
         // is rejected as too small.
         if((int) szKeyWord_len > srcBuf.getLeftSize())
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
         }

         if((int) szKeyWord_len > this.szKeyWord.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }

         if(1 > szKeyWord_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
         }
         tdr_ret = srcBuf.readCString(ref this.szKeyWord, (int)szKeyWord_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         // The last byte read must be the zero terminator, and no earlier zero may appear, so
         // cstrlen + 1 has to equal the prefix. Example: prefix 4 with "abc\0" passes, but prefix
         // 4 with "ab\0\0" gives 2 + 1 = 3 and is rejected as a conflict.
         if (this.szKeyWord[(int)szKeyWord_len - 1] != 0)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         int vszKeyWord_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szKeyWord) + 1;

         if((long) szKeyWord_len != vszKeyWord_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         // szMask and the remaining strings go through the same prefix, bounds, terminator and
         // consistency checks, in field order.
         uint szMask_len = 0;
         tdr_ret = srcBuf.readUInt32(ref szMask_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         if((int) szMask_len > srcBuf.getLeftSize())
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
         }

         if((int) szMask_len > this.szMask.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }

         if(1 > szMask_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
         }
         tdr_ret = srcBuf.readCString(ref this.szMask, (int)szMask_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         if (this.szMask[(int)szMask_len - 1] != 0)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         int vszMask_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szMask) + 1;

         if((long) szMask_len != vszMask_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         uint szDialog_len = 0;
         tdr_ret = srcBuf.readUInt32(ref szDialog_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         if((int) szDialog_len > srcBuf.getLeftSize())
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
         }

         if((int) szDialog_len > this.szDialog.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }

         if(1 > szDialog_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
         }
         tdr_ret = srcBuf.readCString(ref this.szDialog, (int)szDialog_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         if (this.szDialog[(int)szDialog_len - 1] != 0)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         int vszDialog_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szDialog) + 1;

         if((long) szDialog_len != vszDialog_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         uint szAnimation_len = 0;
         tdr_ret = srcBuf.readUInt32(ref szAnimation_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         if((int) szAnimation_len > srcBuf.getLeftSize())
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
         }

         if((int) szAnimation_len > this.szAnimation.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }

         if(1 > szAnimation_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
         }
         tdr_ret = srcBuf.readCString(ref this.szAnimation, (int)szAnimation_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         if (this.szAnimation[(int)szAnimation_len - 1] != 0)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         int vszAnimation_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAnimation) + 1;

         if((long) szAnimation_len != vszAnimation_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         uint szOperation_len = 0;
         tdr_ret = srcBuf.readUInt32(ref szOperation_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         if((int) szOperation_len > srcBuf.getLeftSize())
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
         }

         if((int) szOperation_len > this.szOperation.GetLength(0))
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
         }

         if(1 > szOperation_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
         }
         tdr_ret = srcBuf.readCString(ref this.szOperation, (int)szOperation_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         if (this.szOperation[(int)szOperation_len - 1] != 0)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         int vszOperation_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOperation) + 1;

         if((long) szOperation_len != vszOperation_len)
         {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
         }

         return tdr_ret;
      }
      /// <summary>
      /// Uses the same checks and usedSize reporting as the unpack wrapper, but forwards to load,
      /// which expects fixed blocks rather than pack's size-prefixed strings.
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
         // disableEndian is called on srcBuf before the version check, so it takes effect even if
         // load then returns an error.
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
         tdr_ret = srcBuf.readInt32(ref this.iStep);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         // Each string is read as a fixed 256-byte block with no prefix and none of unpack's
         // terminator or consistency checks. A full record is therefore 4 + 5 × 256 = 1284 bytes.
         int szKeyWord_len = 256;
         tdr_ret = srcBuf.readCString(ref this.szKeyWord, szKeyWord_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szMask_len = 256;
         tdr_ret = srcBuf.readCString(ref this.szMask, szMask_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szDialog_len = 256;
         tdr_ret = srcBuf.readCString(ref this.szDialog, szDialog_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szAnimation_len = 256;
         tdr_ret = srcBuf.readCString(ref this.szAnimation, szAnimation_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         int szOperation_len = 256;
         tdr_ret = srcBuf.readCString(ref this.szOperation, szOperation_len);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         return tdr_ret;
      }

      /// <summary>
      /// Builds the text in a fresh TdrVisualBuf and copies it out even on error, so buffer may
      /// hold only part of the rendering.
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
         // Fields are printed in pack's order, iStep as a decimal and the strings through
         // printString. The first failing print skips all the rest.
         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iStep]", "{0:d}", iStep);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szKeyWord]", szKeyWord);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szMask]", szMask);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szDialog]", szDialog);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szAnimation]", szAnimation);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         tdr_ret = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szOperation]", szOperation);
         if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tdr_ret) { return tdr_ret; }

         return tdr_ret;
      }

      /// <summary>
      /// The signed step value. It comes first in every layout: pack, unpack, load and visualize.
      /// </summary>
      public int iStep;

      /// <summary>
      /// This and the four arrays below each hold a zero-terminated string. The text ends at the
      /// first zero byte, and pack ignores anything after it.
      /// </summary>
      public byte[] szKeyWord;

      public byte[] szMask;

      public byte[] szDialog;

      public byte[] szAnimation;

      public byte[] szOperation;

      /// <summary>
      /// Checks the array and size, wraps it for reading and forwards. The result always comes from
      /// the overload below, and the null test done by the other wrappers is not made here.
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
      /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or changing sizeInfo.
      /// </summary>
      public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
      {
         return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
      }
   }
}
