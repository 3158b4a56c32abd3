// Stands in for tsf4g TDR's TdrWriteBuf: writes integers (network byte order unless disableEndian) and C strings.
using System;
using System.Buffers.Binary;

namespace tsf4g_tdr_csharp
{
    public class TdrWriteBuf
    {
        private readonly byte[] mBuf;
        private readonly int mSize;
        private int mPos;
        private bool mNetOrder = true;

        public TdrWriteBuf(ref byte[] buffer, int size)
        {
            mBuf = buffer;
            mSize = size;
        }

        public void disableEndian()
        {
            mNetOrder = false;
        }

        public byte[] getBeginPtr()
        {
            return mBuf;
        }

        public int getUsedSize()
        {
            return mPos;
        }

        /// <summary>
        /// Skips count bytes, to be filled in later by writeUInt32(value, pos).
        /// </summary>
        public TdrError.ErrorType reserve(int count)
        {
            if (mSize - mPos < count)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            mPos += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType writeUInt32(uint value, int pos)
        {
            if (mSize - pos < 4)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            Span<byte> dest = new Span<byte>(mBuf, pos, 4);
            if (mNetOrder)
            {
                BinaryPrimitives.WriteUInt32BigEndian(dest, value);
            }
            else
            {
                BinaryPrimitives.WriteUInt32LittleEndian(dest, value);
            }
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType writeUInt32(uint value)
        {
            TdrError.ErrorType ret = reserve(4);
            return ret != TdrError.ErrorType.TDR_NO_ERROR ? ret : writeUInt32(value, mPos - 4);
        }

        public TdrError.ErrorType writeInt32(int value)
        {
            return writeUInt32((uint)value);
        }

        public TdrError.ErrorType writeUInt8(byte value)
        {
            TdrError.ErrorType ret = reserve(1);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                mBuf[mPos - 1] = value;
            }
            return ret;
        }

        /// <summary>
        /// Writes the first count bytes of src; the caller writes any terminator.
        /// </summary>
        public TdrError.ErrorType writeCString(byte[] src, int count)
        {
            TdrError.ErrorType ret = reserve(count);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                Array.Copy(src, 0, mBuf, mPos - count, count);
            }
            return ret;
        }
    }
}
