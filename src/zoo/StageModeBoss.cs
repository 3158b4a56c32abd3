/*
 * Serializes a record of two 32-bit integers around one NUL-terminated byte string to and from TDR
 * buffers, and prints it as text. pack and unpack use a length-prefixed layout: iID, a uint32 byte
 * count, the string bytes with their terminator, then iLife. load reads the string as a fixed
 * 128-byte field instead. Each byte[] overload checks the array, wraps it in a TdrWriteBuf or
 * TdrReadBuf and hands off to the buffer overload, which returns at the first error code.
 */
using tsf4g_tdr_csharp;
namespace zoo
{
public class StageModeBoss	 : tsf4g_csharp_interface 
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int	iID;
	/// <summary>
	/// Holds a NUL-terminated string of at most 127 characters plus its terminator. unpack's upper
	/// bound comes from this array's length, while pack and load use the literal 128, so the three
	/// agree only while the array stays 128 bytes.
	/// </summary>
	public byte[]	szStyleId;
	public int	iLife;

	public StageModeBoss ()
	{
		szStyleId=new byte[128];
	}
	
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Only the first size bytes of the array are used; a null or empty array, or a size past
		// its end, is rejected before any buffer object is made.
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType ret = pack(ref destBuf, cutVer);

		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer and usedSize change only on success, so a failed pack leaves the caller's
			// usedSize as it was.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above CURRVERSION is clamped, so with both versions at 1, cutVer 0 or 7
		// becomes 1 and passes the BASEVERSION check.
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = destBuf.writeInt32(this.iID);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		int iMarkPos;
		int iStartPos;
		// The string's encoded size is known only after it is written, so four bytes are reserved
		// here and back-filled at iMarkPos below.
		iMarkPos = destBuf.getUsedSize();
		ret = destBuf.reserve(sizeof(uint));
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		iStartPos = destBuf.getUsedSize();

		/*check whether pstruct variable is out of max limit*/
		int iVar;
		iVar = TdrTypeUtil.cstrlen(this.szStyleId); 
		// cstrlen counts bytes up to the first NUL; 127 is the longest string that leaves room for
		// the terminator written next.
		if (iVar >= 128)
		{
		   return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		ret = destBuf.writeCString(this.szStyleId, iVar); 
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		            return ret;
		}
		ret = destBuf.writeUInt8((byte)0);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		            return ret;
		}

		int iActSize;
		// The prefix counts string bytes plus terminator: for "ab" it is 2 + 1 = 3, and the whole
		// record is 4 + 4 + 3 + 4 = 15 bytes.
		iActSize = destBuf.getUsedSize() - iStartPos;
		ret = destBuf.writeUInt32((uint)iActSize, iMarkPos);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		ret = destBuf.writeInt32(this.iLife);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

	
		return ret;
	}
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

		// usedSize is set even when unpack fails, showing how far reading got.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)	
	{	
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;			
		}		 	
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;						
		}		
		
		ret = srcBuf.readInt32(ref this.iID);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		uint iActSize = 0;
		ret = srcBuf.readUInt32(ref iActSize);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The prefix is bounded by the bytes left and by the array length before any string
			// byte is read; zero is rejected because even an empty string carries its terminator.
			if(iActSize > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if(iActSize > this.szStyleId.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			else if(iActSize < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

		ret = srcBuf.readCString(ref this.szStyleId, (int)iActSize);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// The last byte must be the terminator and cstrlen + 1 must equal the prefix, which
		// rejects an embedded NUL: prefix 3 with bytes 'a', 0, 0 gives 1 + 1 = 2, not 3.
		if (this.szStyleId[iActSize-1] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int iCSLen = TdrTypeUtil.cstrlen(this.szStyleId) + 1;
		if(iActSize != iCSLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		

		ret = srcBuf.readInt32(ref this.iLife);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size); 
		TdrError.ErrorType ret = load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		// Unlike pack and unpack, load calls disableEndian and has no length prefix, reading iID,
		// 128 string bytes and iLife, 136 bytes in all.
		srcBuf.disableEndian();
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;			
		}		 	
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;						
		}		

		ret = srcBuf.readInt32(ref this.iID);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		int iVar = 128;
		ret = srcBuf.readCString(ref this.szStyleId, iVar);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref this.iLife);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		// The text is returned through buffer even on failure, so a caller can get partial output
		// with an error code.
		TdrVisualBuf visualBuf = new TdrVisualBuf();
		TdrError.ErrorType ret = visualize(ref visualBuf, indent, separator);
		buffer = visualBuf.getVisualBuf();
		return ret;
	}

	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iID]","{0:d}",this.iID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printString(ref destBuf, indent, separator,
          "[szStyleId]",this.szStyleId);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iLife]","{0:d}",this.iLife);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}

		return ret;
	}

	//This function is used to get the info of dynamic array size which is defined by TDR META.
	//If there is not any dynamic array member in the structure or union, it will return TDR_ERR_HAVE_NOT_SET_SIZEINFO
	public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
	{
		if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);

		return ret;
	}

	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}

}
