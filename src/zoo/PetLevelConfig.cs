/*
 * Holds one pet level record of five Int32 fields, converts it to and from bytes, and dumps it as
 * text. pack, unpack and load each handle the fields in the same order: iLevel, iLevelUpExp,
 * iProvideExpAddtion, iMoneyAddtion, iScoreAddtion. There are no strings or length prefixes, so
 * the byte form is just the five integers back to back. load differs from unpack only in turning
 * off the reader's endian handling first. The byte[] methods check the buffer, wrap it in a
 * TdrWriteBuf or TdrReadBuf and hand it to their overloads, which return at the first non-zero
 * error.
 */
using tsf4g_tdr_csharp;

namespace zoo {
public class PetLevelConfig : tsf4g_csharp_interface 
{
	public int	iLevel;
	public int	iLevelUpExp;
	public int	iProvideExpAddtion;
	public int	iMoneyAddtion;
	public int	iScoreAddtion;

	// constructor
	public PetLevelConfig()
	{
	}

	// constant declare
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// cutVer is clamped against these two: 0, or anything above CURRVERSION, becomes CURRVERSION,
	/// and a result still below BASEVERSION is refused. With both set to 1, cutVer 0 and cutVer 9
	/// each end up as 1.
	/// </summary>
	public static readonly uint CURRVERSION = 1;
	
	// interface declare
	public TdrError.ErrorType construct()
	{
		// Nothing is initialised here; it returns success and leaves all five fields as they are.
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	
	// interface pack
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// A null or empty buffer, or a size larger than the array, is refused before any writer is
		// created.
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf trans = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = pack(ref trans,cutVer);	
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer and usedSize change only on success, so after a failed pack usedSize keeps
			// whatever value the caller gave it.
			buffer = trans.getBeginPtr(); 
			usedSize = trans.getUsedSize();	
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
					
		// Fields go out in declaration order. unpack and load read them back in this order, so any
		// change here must be made in both.
		iRet = destBuf.writeInt32(iLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iLevelUpExp);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iProvideExpAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iMoneyAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iScoreAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;	
	} // End of pack

		
	// interface unpack
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf trans = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref trans, cutVer);	
		// Set even when unpack fails; fields read before the failure keep their new values.
		usedSize = trans.getUsedSize();	
		return iRet;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			// if it shows the error, it cann't pass this library, cutVer is too small
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iLevelUpExp);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iProvideExpAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iMoneyAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iScoreAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;	
	} // End of unpack
	
		
	// interface load
	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf trans = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = load(ref trans, cutVer);	
		usedSize = trans.getUsedSize();	
		return iRet;
	}
	
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		// Turns off endian handling on the caller's reader before the first read; unpack does not
		// make this call.
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (cutVer < BASEVERSION)
		{
			// if it shows the error, it cann't pass this library, cutVer is too small
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iLevelUpExp);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iProvideExpAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iMoneyAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iScoreAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;	
	} // End of load
	
		
	
	// interface visualize
	public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		TdrVisualBuf trans = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref trans, indent, separator);
		// The text is returned even on failure, holding the lines printed before the failing
		// field.
		buffer = trans.getVisualBuf();	
		return iRet;
	}
	
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

				
		// Each field is printed as its bracketed name followed by its value in "{0:d}" format. The
		// method stops at the first field that fails.
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iLevel]", "{0:d}", new object[]{this.iLevel});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iLevelUpExp]", "{0:d}", new object[]{this.iLevelUpExp});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iProvideExpAddtion]", "{0:d}", new object[]{this.iProvideExpAddtion});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMoneyAddtion]", "{0:d}", new object[]{this.iMoneyAddtion});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreAddtion]", "{0:d}", new object[]{this.iScoreAddtion});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		return iRet;
	} // End of visualize
	
	
	// interface getSizeInfo
	public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf trans = new TdrReadBuf(ref buffer, size);
		// Once the buffer checks pass, this always gives TDR_ERR_HAVE_NOT_SET_SIZEINFO, because
		// the overload below never reads the buffer; sizeInfo is never written.
		TdrError.ErrorType iRet = this.getSizeInfo(trans, ref sizeInfo);	
		return iRet;
	}
	
	
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}

}
