// Stands in for tsf4g TDR's TdrReadBuf: reads integers (network byte order unless disableEndian) and C strings.
using System;
using System.Buffers.Binary;

namespace tsf4g_tdr_csharp
{
    public class TdrReadBuf
    {
        private readonly byte[] mBuf;
        private readonly int mSize;
        private int mPos;
        private bool mNetOrder = true;

        public TdrReadBuf(ref byte[] buffer, int size)
        {
            mBuf = buffer;
            mSize = size;
        }

        public void disableEndian()
        {
            mNetOrder = false;
        }

        public int getUsedSize()
        {
            return mPos;
        }

        public uint getLeftSize()
        {
            return (uint)(mSize - mPos);
        }

        public TdrError.ErrorType readUInt32(ref uint dest)
        {
            if (getLeftSize() < 4)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            ReadOnlySpan<byte> src = new ReadOnlySpan<byte>(mBuf, mPos, 4);
            dest = mNetOrder ? BinaryPrimitives.ReadUInt32BigEndian(src) : BinaryPrimitives.ReadUInt32LittleEndian(src);
            mPos += 4;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType readInt32(ref int dest)
        {
            uint value = (uint)dest;
            TdrError.ErrorType ret = readUInt32(ref value);
            dest = (int)value;
            return ret;
        }

        /// <summary>
        /// Copies count bytes, terminator included, into the start of dest.
        /// </summary>
        public TdrError.ErrorType readCString(ref byte[] dest, int count)
        {
            if (getLeftSize() < count)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            Array.Copy(mBuf, mPos, dest, 0, count);
            mPos += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }
    }
}
