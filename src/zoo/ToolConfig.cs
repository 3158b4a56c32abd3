/*
 * Serializes a tool record to and from TDR buffers and prints it as text: iId, two NUL-terminated
 * byte strings (szName and szDescId), then seven 32-bit integers. pack and unpack give each string
 * a uint32 byte count that includes its terminator; load reads the strings as fixed 128- and
 * 256-byte fields with no prefix. Each byte[] overload checks the array, wraps it in a TdrWriteBuf
 * or TdrReadBuf and hands off to the buffer overload. All three paths handle the fields in
 * declaration order, so pack, unpack, load and visualize must change together.
 */
using tsf4g_tdr_csharp;
namespace zoo
{
public class ToolConfig	 : tsf4g_csharp_interface 
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public int	iId;
	/// <summary>
	/// Holds at most 127 characters plus the terminator; unpack bounds its prefix by this array's
	/// length, while pack and load use the literal 128.
	/// </summary>
	public byte[]	szName;
	/// <summary>
	/// Holds at most 255 characters plus the terminator; unpack bounds its prefix by this array's
	/// length, while pack and load use the literal 256.
	/// </summary>
	public byte[]	szDescId;
	public int	iUseScene;
	public int	iMax;
	public int	iOneGameMax;
	public int	iToolPriceType;
	public int	iToolPrice;
	public int	iRMBPrice;
	public int	iUnLockStage;

	public ToolConfig ()
	{
		szName=new byte[128];
		szDescId=new byte[256];
	}
	
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Only the first size bytes of the array are used; a null or empty array, or a size past
		// its end, is rejected before any write buffer is made.
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType ret = pack(ref destBuf, cutVer);

		// buffer and usedSize are updated only on success, so after a failure the caller's
		// usedSize is unchanged and the buffer may hold a partly written record.
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above CURRVERSION is clamped, so with both versions at 1, cutVer 0 or 9
		// becomes 1 and the BASEVERSION check passes.
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = destBuf.writeInt32(this.iId);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		int iMarkPos;
		int iStartPos;
		// The position of szName's length prefix is saved and four bytes reserved, since the
		// encoded length is known only after the string and its terminator are written; it is
		// back-filled at iMarkPos below.
		iMarkPos = destBuf.getUsedSize();
		ret = destBuf.reserve(sizeof(uint));
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		iStartPos = destBuf.getUsedSize();

		/*check whether pstruct variable is out of max limit*/
		int iVar;
		iVar = TdrTypeUtil.cstrlen(this.szName); 
		// cstrlen counts bytes before the first NUL; 128 would leave no room for the terminator,
		// so 127 is the longest name accepted.
		if (iVar >= 128)
		{
		   return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		ret = destBuf.writeCString(this.szName, iVar); 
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
		// The prefix is string bytes plus terminator, measured from iStartPos: for the name "ab"
		// it is 3.
		iActSize = destBuf.getUsedSize() - iStartPos;
		ret = destBuf.writeUInt32((uint)iActSize, iMarkPos);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		// iMarkPos and iStartPos are reused for szDescId, which needs its own reserved prefix,
		// back-filled the same way after its bytes are written.
		iMarkPos = destBuf.getUsedSize();
		ret = destBuf.reserve(sizeof(uint));
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		iStartPos = destBuf.getUsedSize();

		/*check whether pstruct variable is out of max limit*/
		iVar = TdrTypeUtil.cstrlen(this.szDescId); 
		// The description limit is 255 characters, one below its 256-byte array, leaving room for
		// the terminator.
		if (iVar >= 256)
		{
		   return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		ret = destBuf.writeCString(this.szDescId, iVar); 
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		            return ret;
		}
		ret = destBuf.writeUInt8((byte)0);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		            return ret;
		}

		iActSize = destBuf.getUsedSize() - iStartPos;
		ret = destBuf.writeUInt32((uint)iActSize, iMarkPos);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		// The seven integers follow the strings with no prefix, in this exact order. With the name
		// "ab" and an empty description the record is 4 + 4 + 3 + 4 + 1 + 28 = 44 bytes.
		ret = destBuf.writeInt32(this.iUseScene);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		ret = destBuf.writeInt32(this.iMax);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		ret = destBuf.writeInt32(this.iOneGameMax);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		ret = destBuf.writeInt32(this.iToolPriceType);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		ret = destBuf.writeInt32(this.iToolPrice);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		ret = destBuf.writeInt32(this.iRMBPrice);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}


		ret = destBuf.writeInt32(this.iUnLockStage);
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

		// usedSize is set even when unpack fails, reporting how far reading got before the error.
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
		
		ret = srcBuf.readInt32(ref this.iId);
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
			// The name's prefix is bounded by the bytes left and by szName's length before
			// reading; zero is rejected because even an empty string carries its terminator.
			if(iActSize > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if(iActSize > this.szName.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			else if(iActSize < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

		ret = srcBuf.readCString(ref this.szName, (int)iActSize);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// The last byte read must be NUL and cstrlen + 1 must equal the prefix, so an embedded NUL
		// fails: prefix 4 with 'a', 0, 'b', 0 gives 1 + 1 = 2, not 4.
		if (this.szName[iActSize-1] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int iCSLen = TdrTypeUtil.cstrlen(this.szName) + 1;
		if(iActSize != iCSLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		

		// iActSize is reused for szDescId's prefix, which gets the same checks against the
		// remaining bytes and the 256-byte array.
		ret = srcBuf.readUInt32(ref iActSize);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if(iActSize > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if(iActSize > this.szDescId.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			else if(iActSize < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

		ret = srcBuf.readCString(ref this.szDescId, (int)iActSize);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		if (this.szDescId[iActSize-1] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Same terminator and embedded-NUL check as for szName; iCSLen is reused.
		iCSLen = TdrTypeUtil.cstrlen(this.szDescId) + 1;
		if(iActSize != iCSLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		

		// The integers are read in the order pack writes them; a short buffer stops at the first
		// failing read with earlier fields already overwritten.
		ret = srcBuf.readInt32(ref this.iUseScene);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iMax);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iOneGameMax);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iToolPriceType);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iToolPrice);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iRMBPrice);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iUnLockStage);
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
		// Unlike pack and unpack, load calls disableEndian and reads the strings as fixed fields
		// with no length prefix: 4 + 128 + 256 + 7 × 4 = 416 bytes.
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

		ret = srcBuf.readInt32(ref this.iId);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		int iVar = 128;
		ret = srcBuf.readCString(ref this.szName, iVar);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// iVar switches to szDescId's fixed width before the second string is read.
		iVar = 256;
		ret = srcBuf.readCString(ref this.szDescId, iVar);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref this.iUseScene);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iMax);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iOneGameMax);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iToolPriceType);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iToolPrice);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iRMBPrice);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iUnLockStage);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		// A fresh TdrVisualBuf is filled, and its text is returned through buffer even on failure,
		// so partial output can come with an error code.
		TdrVisualBuf visualBuf = new TdrVisualBuf();
		TdrError.ErrorType ret = visualize(ref visualBuf, indent, separator);
		buffer = visualBuf.getVisualBuf();
		return ret;
	}

	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		// Each field is printed under its bracketed name in declaration order, integers as
		// decimal; the first failing print ends the output.
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iId]","{0:d}",this.iId);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printString(ref destBuf, indent, separator,
          "[szName]",this.szName);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printString(ref destBuf, indent, separator,
          "[szDescId]",this.szDescId);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iUseScene]","{0:d}",this.iUseScene);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iMax]","{0:d}",this.iMax);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iOneGameMax]","{0:d}",this.iOneGameMax);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iToolPriceType]","{0:d}",this.iToolPriceType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iToolPrice]","{0:d}",this.iToolPrice);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iRMBPrice]","{0:d}",this.iRMBPrice);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		      return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator,
          "[iUnLockStage]","{0:d}",this.iUnLockStage);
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
		
		// The buffer checks come first, so an empty array or a size past its end yields
		// TDR_ERR_INVALID_BUFFER_PARAMETER rather than the code from the overload below.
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
