/*
 * Holds one record made of an int ID and nine NUL-terminated byte strings, each stored in a
 * 256-byte field, and moves it to and from TDR buffers in two binary layouts and a text form. pack
 * writes the ID and then each string in a fixed order. Each string gets a 4-byte length slot that
 * is filled in after its bytes and terminator are written; unpack reads the same order and rejects
 * any length that doesn't match the terminated content. load reads a different fixed-width layout
 * with no length prefixes, and visualize prints every field as labelled text. Each byte[] overload
 * wraps the array in a TDR reader or writer and delegates to the buffer overload; every method
 * normalizes cutVer the same way and stops at the first non-success code.
 */
using tsf4g_tdr_csharp;

namespace zoo
{
    /// <summary>
    /// Fields are public and are written in place by unpack and load, so an instance is reused as
    /// the target of each read and keeps no other state.
    /// </summary>
    public class BoardConfig: tsf4g_csharp_interface
    {
        /// <summary>
        /// Version bounds for cutVer: a cutVer of 0 or above CURRVERSION is treated as CURRVERSION,
        /// and one below BASEVERSION is refused with TDR_ERR_CUTVER_TOO_SMALL. With both set to 1,
        /// every cutVer ends up as 1 and no field depends on the version.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Signed 32-bit value that comes first in every layout and takes 4 bytes on the wire.
        /// </summary>
        public int  iID;
        /// <summary>
        /// Each sz field is a 256-byte buffer holding a NUL-terminated string; pack needs a 0 byte
        /// within the first 256 bytes, so at most 255 content bytes can be stored, and unpack and
        /// load fill these arrays directly.
        /// </summary>
        public byte[]  szKeyWord;
        public byte[]  szData1;
        public byte[]  szData2;
        public byte[]  szData3;
        public byte[]  szData4;
        public byte[]  szData5;
        public byte[]  szData6;
        public byte[]  szData7;
        public byte[]  szData8;

        /// <summary>
        /// Allocates every string field at its 256-byte capacity; new arrays are zero-filled, so
        /// each string starts empty (cstrlen 0) and a fresh instance packs as ID 0 plus nine empty
        /// strings.
        /// </summary>
        public BoardConfig()
        {
            szKeyWord = new byte[256];
            szData1 = new byte[256];
            szData2 = new byte[256];
            szData3 = new byte[256];
            szData4 = new byte[256];
            szData5 = new byte[256];
            szData6 = new byte[256];
            szData7 = new byte[256];
            szData8 = new byte[256];
        }


        /// <summary>
        /// Returns success without touching any field; the defaults come from the constructor
        /// alone.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;


            return ret;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, then packs through a
        /// TdrWriteBuf over the first size bytes. Only on success are buffer reassigned from the
        /// writer's begin pointer and usedSize set to the bytes written; on failure both ref
        /// arguments keep the values the caller passed.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A size smaller than the array is accepted, so a record can be packed into the front
            // of a larger array; only a size beyond the array's length is refused here.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            ret = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Writes iID, then szKeyWord and szData1 through szData8 in order. For each string it
        /// remembers the offset, reserves 4 bytes, remembers the offset after them, writes the
        /// content bytes and a 0 terminator, and stores the distance from the second offset to the
        /// end in the reserved slot. For "abc" the slot gets 4 (3 bytes plus the terminator) and
        /// the field takes 8 bytes in all; a fresh instance packs to 4 + 9 × 5 = 49 bytes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Used in pairs, one pair per string: iCurRemember and each even-numbered one hold the
            // offset of a 4-byte length slot, and the next one holds the offset where that
            // string's bytes begin.
            int iCurRemember, iCurRemember1, iCurRemember2, iCurRemember3, iCurRemember4, iCurRemember5, iCurRemember6, iCurRemember7, iCurRemember8, iCurRemember9, iCurRemember10, iCurRemember11, iCurRemember12, iCurRemember13, iCurRemember14, iCurRemember15, iCurRemember16, iCurRemember17;
            int strLen;
            // A cutVer of 0 means the current version, and a newer request is clamped down; for
            // example, cutVer 7 becomes 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            ret = destBuf.writeInt32(iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // The slot has to be reserved before the string is written, because the length is only
            // known afterwards; it is filled by offset at the end of this block.
            iCurRemember = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember1 = destBuf.getUsedSize();

            // cstrlen counts bytes up to the first 0. A count of 256 or more is refused, so at
            // most 255 content bytes plus the terminator are written, which is exactly what
            // unpack's 256-byte capacity check accepts.
            strLen = TdrTypeUtil.cstrlen(szKeyWord);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            // Only the strLen content bytes are written here; the terminator that follows is
            // counted in the length slot too.
            ret = destBuf.writeCString(szKeyWord, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            int stdStrUsedSize = destBuf.getUsedSize() - iCurRemember1;

            //Then write stdStrUsedSize here by iCurRemember
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // The same reserve, write and fill-in sequence runs for szData1, with iCurRemember2 as
            // its slot and iCurRemember3 as its start; each later string moves the pair up by two.
            iCurRemember2 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember3 = destBuf.getUsedSize();

            // Same 255-content-byte limit as szKeyWord. A failure here leaves the keyword already
            // in destBuf, and the byte[] wrapper then returns without updating buffer or usedSize.
            strLen = TdrTypeUtil.cstrlen(szData1);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szData1, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            stdStrUsedSize = destBuf.getUsedSize() - iCurRemember3;

            //Then write stdStrUsedSize here by iCurRemember2
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember2);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember4 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember5 = destBuf.getUsedSize();

            strLen = TdrTypeUtil.cstrlen(szData2);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szData2, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            stdStrUsedSize = destBuf.getUsedSize() - iCurRemember5;

            //Then write stdStrUsedSize here by iCurRemember4
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember6 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember7 = destBuf.getUsedSize();

            strLen = TdrTypeUtil.cstrlen(szData3);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szData3, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            stdStrUsedSize = destBuf.getUsedSize() - iCurRemember7;

            //Then write stdStrUsedSize here by iCurRemember6
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember6);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // From szData4 on, the blocks differ only in the field and the offset pair they use.
            iCurRemember8 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember9 = destBuf.getUsedSize();

            strLen = TdrTypeUtil.cstrlen(szData4);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szData4, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            stdStrUsedSize = destBuf.getUsedSize() - iCurRemember9;

            //Then write stdStrUsedSize here by iCurRemember8
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember8);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember10 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember11 = destBuf.getUsedSize();

            strLen = TdrTypeUtil.cstrlen(szData5);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szData5, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            stdStrUsedSize = destBuf.getUsedSize() - iCurRemember11;

            //Then write stdStrUsedSize here by iCurRemember10
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember10);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember12 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember13 = destBuf.getUsedSize();

            strLen = TdrTypeUtil.cstrlen(szData6);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szData6, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            stdStrUsedSize = destBuf.getUsedSize() - iCurRemember13;

            //Then write stdStrUsedSize here by iCurRemember12
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember12);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember14 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember15 = destBuf.getUsedSize();

            strLen = TdrTypeUtil.cstrlen(szData7);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szData7, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            stdStrUsedSize = destBuf.getUsedSize() - iCurRemember15;

            //Then write stdStrUsedSize here by iCurRemember14
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember14);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // This is the last string, szData8; once its slot is filled, the used size of destBuf
            // covers the whole record.
            iCurRemember16 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            iCurRemember17 = destBuf.getUsedSize();

            strLen = TdrTypeUtil.cstrlen(szData8);
            if (256 <= strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szData8, strLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); //for end ptr
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            //Then get stdStrUsedSize
            stdStrUsedSize = destBuf.getUsedSize() - iCurRemember17;

            //Then write stdStrUsedSize here by iCurRemember16
            ret = destBuf.writeUInt32((uint)stdStrUsedSize, iCurRemember16);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // ret here is the success code from the final slot write.
            return ret;
        }

        /// <summary>
        /// Reads from the first size bytes of the caller's array. Unlike pack's wrapper, usedSize
        /// is set from the reader even when unpack fails, so it then reflects how much was consumed
        /// before the error.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        /// <summary>
        /// Reverses pack: it reads iID, then for each string a 4-byte length and that many bytes
        /// into the matching field. Each length must be no more than the bytes left in srcBuf, no
        /// more than 256 and at least 1, and the bytes read must end in 0 with no earlier 0. Fields
        /// are written as they are read, so a failure on szData3 leaves iID, szKeyWord, szData1 and
        /// szData2 already replaced.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Length prefixes as read from the buffer, one per string. They are unsigned, so a
            // corrupt large prefix fails the remaining-size check instead of turning negative.
            uint keyWordLen = 0, data1Len = 0, data2Len = 0, data3Len = 0, data4Len = 0, data5Len = 0, data6Len = 0, data7Len = 0, data8Len = 0;
            int strLen;


            // Same normalization as in pack; cutVer doesn't change which fields are read.
            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iID is read first because pack writes it before any string.
            ret = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = srcBuf.readUInt32(ref keyWordLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // Checked against the remaining input before copying; a prefix of 300 with 100 bytes
            // left gives TDR_ERR_SHORT_BUF_FOR_READ.
            if (keyWordLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // Capacity check against the 256-byte field, so the read can't run past szKeyWord; a
            // prefix of 257 fails here even if the input holds that many bytes.
            if (keyWordLen > szKeyWord.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            // A length of 0 is refused because every packed string has at least its terminator;
            // this also keeps the keyWordLen - 1 index below from going negative.
            if (1 > keyWordLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            // The length passed includes the terminator, matching the value pack stored in the
            // slot.
            ret = srcBuf.readCString(ref szKeyWord, (int)keyWordLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // The last byte covered by the prefix must be the terminator that pack writes after
            // the content.
            if (0 != szKeyWord[keyWordLen - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // Rejects an embedded 0. With prefix 4, "abc\0" gives cstrlen 3 + 1 = 4 and passes,
            // while "a\0c\0" gives 1 + 1 = 2 and fails with TDR_ERR_STR_LEN_CONFLICT.
            strLen = TdrTypeUtil.cstrlen(szKeyWord) + 1;
            if (keyWordLen != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // szData1 through szData8 repeat the same checks in pack's order, each with its own
            // length variable; this order must match pack exactly, or every later field is read
            // from the wrong offset.
            ret = srcBuf.readUInt32(ref data1Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (data1Len > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (data1Len > szData1.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > data1Len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szData1, (int)data1Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (0 != szData1[data1Len - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            strLen = TdrTypeUtil.cstrlen(szData1) + 1;
            if (data1Len != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readUInt32(ref data2Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (data2Len > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (data2Len > szData2.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > data2Len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szData2, (int)data2Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (0 != szData2[data2Len - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            strLen = TdrTypeUtil.cstrlen(szData2) + 1;
            if (data2Len != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readUInt32(ref data3Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (data3Len > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (data3Len > szData3.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > data3Len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szData3, (int)data3Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (0 != szData3[data3Len - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            strLen = TdrTypeUtil.cstrlen(szData3) + 1;
            if (data3Len != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readUInt32(ref data4Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (data4Len > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (data4Len > szData4.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > data4Len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szData4, (int)data4Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (0 != szData4[data4Len - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            strLen = TdrTypeUtil.cstrlen(szData4) + 1;
            if (data4Len != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readUInt32(ref data5Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (data5Len > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (data5Len > szData5.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > data5Len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szData5, (int)data5Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (0 != szData5[data5Len - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            strLen = TdrTypeUtil.cstrlen(szData5) + 1;
            if (data5Len != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readUInt32(ref data6Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (data6Len > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (data6Len > szData6.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > data6Len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szData6, (int)data6Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (0 != szData6[data6Len - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            strLen = TdrTypeUtil.cstrlen(szData6) + 1;
            if (data6Len != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readUInt32(ref data7Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (data7Len > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (data7Len > szData7.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > data7Len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szData7, (int)data7Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (0 != szData7[data7Len - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            strLen = TdrTypeUtil.cstrlen(szData7) + 1;
            if (data7Len != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // This is the last string; on success the reader's used size covers the whole record,
            // and the byte[] wrapper returns that as usedSize.
            ret = srcBuf.readUInt32(ref data8Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (data8Len > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (data8Len > szData8.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > data8Len)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szData8, (int)data8Len);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (0 != szData8[data8Len - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            strLen = TdrTypeUtil.cstrlen(szData8) + 1;
            if (data8Len != strLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }


            return ret;
        }

        /// <summary>
        /// Same wrapper as unpack's, but for the fixed-width layout; usedSize is again set even on
        /// failure.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        /// <summary>
        /// Reads a fixed-width layout rather than pack's: iID, then exactly 256 bytes for each
        /// string with no length prefix, so a full record is 4 + 9 × 256 = 2308 bytes. Endian
        /// handling is disabled on srcBuf before the first read. Unlike unpack, it makes no
        /// terminator or length-consistency checks, and fields read before a failure keep their new
        /// values.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            int length;

            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            ret = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // Each string always takes the full 256 bytes, so the offsets are fixed: szKeyWord
            // starts at byte 4, szData1 at 260, and szData8 at 2052.
            length = 256;
            ret = srcBuf.readCString(ref szKeyWord, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            length = 256;
            ret = srcBuf.readCString(ref szData1, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            length = 256;
            ret = srcBuf.readCString(ref szData2, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            length = 256;
            ret = srcBuf.readCString(ref szData3, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            length = 256;
            ret = srcBuf.readCString(ref szData4, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            length = 256;
            ret = srcBuf.readCString(ref szData5, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            length = 256;
            ret = srcBuf.readCString(ref szData6, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            length = 256;
            ret = srcBuf.readCString(ref szData7, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            length = 256;
            // The last block ends at byte 2308, so input shorter than that fails here or earlier
            // with whatever error readCString returns.
            ret = srcBuf.readCString(ref szData8, length);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }


            return ret;
        }

        /// <summary>
        /// Builds the text in a fresh TdrVisualBuf and hands back its contents; buffer is assigned
        /// even on failure, so it then holds whatever was printed before the failing field.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();

            TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();

            return ret;
        }

        /// <summary>
        /// Prints one labelled entry per field, in the same order as pack, using indent and
        /// separator. iID is formatted as a decimal integer and each string is passed as its raw
        /// byte array; printing stops at the first failing call.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iID]", "{0:d}", iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szKeyWord]", szKeyWord);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szData1]", szData1);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szData2]", szData2);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szData3]", szData3);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szData4]", szData4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szData5]", szData5);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szData6]", szData6);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szData7]", szData7);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szData8]", szData8);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }


            return ret;
        }

        /// <summary>
        /// Wraps the first size bytes in a reader and returns whatever the reader-based overload
        /// returns.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);

            return ret;
        }

        /// <summary>
        /// Ignores srcBuf and always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO, leaving sizeInfo
        /// unchanged.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
        
    }
   
}
