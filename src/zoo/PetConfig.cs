/*
 * Holds one pet record, converts it to and from bytes in two layouts, and dumps it as text. pack
 * and unpack share a compact layout in which each string is a 4-byte length prefix, then its
 * characters, then a terminating zero. load reads a fixed-width layout in which each string takes
 * a set number of bytes. Each byte[]-taking method wraps the buffer in a TdrWriteBuf or TdrReadBuf
 * and hands it to its overload, which walks the fields in one order: iId, szName, szVersion, the
 * eight integers, then szShowType. Each step returns at the first non-zero error, so a failed read
 * leaves the fields read before it already overwritten.
 */
using tsf4g_tdr_csharp;

namespace zoo {
public class PetConfig : tsf4g_csharp_interface 
{
	public int	iId;
	/// <summary>
	/// The three byte[] fields hold zero-terminated strings. The array lengths set in the
	/// constructor limit what pack will write and what unpack will accept.
	/// </summary>
	public byte[]	szName;
	public byte[]	szVersion;
	public int	iChipCount;
	public int	iMaxLevel;
	public int	iMoneyAddtionBase;
	public int	iScoreAddtionBase;
	public int	iDamageBase;
	public int	iDamageAddtion;
	public int	iShape;
	public int	iStarLevel;
	public byte[]	szShowType;

	// constructor
	public PetConfig()
	{
		// 64 bytes allows at most 63 characters plus the terminating zero. pack refuses a cstrlen
		// of 64 or more, and unpack refuses a length prefix larger than the array.
		szName = new byte[64];
		szVersion = new byte[64];
		// szShowType has half the room, so it is limited to 31 characters.
		szShowType = new byte[32];
	}

	// constant declare
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Every pack, unpack and load first clamps its cutVer against these two: 0, or anything above
	/// CURRVERSION, becomes CURRVERSION, and a result below BASEVERSION is refused. Example: cutVer
	/// 0 or 7 each becomes 1.
	/// </summary>
	public static readonly uint CURRVERSION = 1;
	
	// interface declare
	public TdrError.ErrorType construct()
	{
		// Returns success without touching any field, so it does not clear values left by an
		// earlier unpack or load.
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	
	// interface pack
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Refuses a null or empty buffer, or a size larger than the array, before anything is
		// written.
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf trans = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = pack(ref trans,cutVer);	
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer and usedSize are updated only on success; the buffer becomes the writer's
			// begin pointer, and after a failure the caller's usedSize keeps its old value.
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
		
					
		iRet = destBuf.writeInt32(iId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		// Records where the length prefix goes and reserves 4 bytes for it; the real length is
		// written into that slot once the string is out.
		int szName_Usedsize_Pos = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int szName_Begin_Pos = destBuf.getUsedSize();
	
		// cstrlen counts the bytes before the first zero, so bytes after that zero are never
		// written. A count of 64 means there is no zero inside the array, and that is refused.
		int bufLen_szName = TdrTypeUtil.cstrlen(szName);
		if (bufLen_szName >= 64)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		iRet =  destBuf.writeCString(szName, bufLen_szName);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet; 
		}

			
		// The terminator is written on its own because writeCString is given only the counted
		// characters.
		iRet = destBuf.writeUInt8((byte)(0));
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)   
		{   
			return iRet;   
		}
	
		// The prefix counts the characters plus the terminator. Example: szName "Cat" has cstrlen
		// 3, so 3 bytes and one zero are written, 4 goes into the reserved slot, and the field
		// takes 8 bytes in all.
		int szName_Used_Pos = destBuf.getUsedSize() - szName_Begin_Pos;
		
		// Writes at the saved offset rather than at the end, so the string bytes that follow stay
		// where they are.
		iRet = destBuf.writeUInt32((uint)szName_Used_Pos, szName_Usedsize_Pos);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		// Same length-prefixed form as szName, also limited to 63 characters.
		int szVersion_Usedsize_Pos = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int szVersion_Begin_Pos = destBuf.getUsedSize();
	
		int bufLen_szVersion = TdrTypeUtil.cstrlen(szVersion);
		if (bufLen_szVersion >= 64)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		iRet =  destBuf.writeCString(szVersion, bufLen_szVersion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet; 
		}

			
		iRet = destBuf.writeUInt8((byte)(0));
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)   
		{   
			return iRet;   
		}
	
		int szVersion_Used_Pos = destBuf.getUsedSize() - szVersion_Begin_Pos;
		
		iRet = destBuf.writeUInt32((uint)szVersion_Used_Pos, szVersion_Usedsize_Pos);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		// The eight integers follow in this order with no prefixes. unpack reads them back in the
		// same order, so any change here must be made there too.
		iRet = destBuf.writeInt32(iChipCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iMaxLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iMoneyAddtionBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iScoreAddtionBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iDamageBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iDamageAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iShape);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		iRet = destBuf.writeInt32(iStarLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
					
		// The last field uses the same form as the other strings but is limited to 31 characters.
		int szShowType_Usedsize_Pos = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int szShowType_Begin_Pos = destBuf.getUsedSize();
	
		int bufLen_szShowType = TdrTypeUtil.cstrlen(szShowType);
		if (bufLen_szShowType >= 32)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		iRet =  destBuf.writeCString(szShowType, bufLen_szShowType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet; 
		}

			
		iRet = destBuf.writeUInt8((byte)(0));
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)   
		{   
			return iRet;   
		}
	
		int szShowType_Used_Pos = destBuf.getUsedSize() - szShowType_Begin_Pos;
		
		iRet = destBuf.writeUInt32((uint)szShowType_Used_Pos, szShowType_Usedsize_Pos);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;	
	} // End of pack

		
	// interface unpack
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Same buffer checks as pack.
		if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf trans = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref trans, cutVer);	
		// usedSize is set even when the read fails, from whatever the reader has consumed.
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

		iRet = srcBuf.readInt32(ref iId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// Reads the 4-byte prefix that pack wrote; it counts the terminator.
		uint szName_Used = 0;
		iRet = srcBuf.readUInt32(ref szName_Used);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		// The prefix is checked three ways before any bytes are copied. It must fit in the unread
		// part of the buffer, must not exceed the 64-byte array, and must be at least 1 to leave
		// room for the terminator.
		if ((int)szName_Used > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)szName_Used > szName.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		if (1 > szName_Used)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		
		iRet = srcBuf.readCString(ref szName, (int)szName_Used);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (szName[(int)szName_Used - 1] != 0)
		{
			// have not the '\0' end
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		// This catches a zero inside the counted bytes. Example: prefix 4 with bytes 'a','b',0,0
		// passes the last-byte check, but cstrlen gives 2, and 2 + 1 = 3 does not match 4, so the
		// read fails.
		int szName_StrLen = TdrTypeUtil.cstrlen(szName) + 1;
		if (szName_Used != szName_StrLen)
		{
			// string length must equal
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		// szVersion gets the same prefix, bounds, terminator and length checks against its own
		// 64-byte array.
		uint szVersion_Used = 0;
		iRet = srcBuf.readUInt32(ref szVersion_Used);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		if ((int)szVersion_Used > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)szVersion_Used > szVersion.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		if (1 > szVersion_Used)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		
		iRet = srcBuf.readCString(ref szVersion, (int)szVersion_Used);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (szVersion[(int)szVersion_Used - 1] != 0)
		{
			// have not the '\0' end
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		int szVersion_StrLen = TdrTypeUtil.cstrlen(szVersion) + 1;
		if (szVersion_Used != szVersion_StrLen)
		{
			// string length must equal
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		iRet = srcBuf.readInt32(ref iChipCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iMaxLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iMoneyAddtionBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iScoreAddtionBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iDamageBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iDamageAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iShape);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iStarLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		// Same checks against the 32-byte szShowType array, so a prefix of 33 or more fails with
		// TDR_ERR_STR_LEN_TOO_BIG.
		uint szShowType_Used = 0;
		iRet = srcBuf.readUInt32(ref szShowType_Used);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		if ((int)szShowType_Used > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)szShowType_Used > szShowType.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		if (1 > szShowType_Used)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		
		iRet = srcBuf.readCString(ref szShowType, (int)szShowType_Used);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (szShowType[(int)szShowType_Used - 1] != 0)
		{
			// have not the '\0' end
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		int szShowType_StrLen = TdrTypeUtil.cstrlen(szShowType) + 1;
		if (szShowType_Used != szShowType_StrLen)
		{
			// string length must equal
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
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
		// As with unpack, usedSize is set even on failure, and any fields read before the error
		// keep their new values.
		return iRet;
	}
	
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		// Turns off the reader's endian handling before any field is read; unpack makes no such
		// call, which is one way the two read paths differ.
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

		iRet = srcBuf.readInt32(ref iId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
// Fixed-width read: a constant 64 bytes is requested, matching the array size. Unlike unpack,
// there is no length prefix and no check for a terminator or a length mismatch.
int read_len_szName = 64;
		iRet = srcBuf.readCString(ref szName, read_len_szName);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
int read_len_szVersion = 64;
		iRet = srcBuf.readCString(ref szVersion, read_len_szVersion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		iRet = srcBuf.readInt32(ref iChipCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iMaxLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iMoneyAddtionBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iScoreAddtionBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iDamageBase);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iDamageAddtion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iShape);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt32(ref iStarLevel);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
// 32 bytes, matching the szShowType array.
int read_len_szShowType = 32;
		iRet = srcBuf.readCString(ref szShowType, read_len_szShowType);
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
		// The text is handed back even when a field fails, so after an error buffer holds only the
		// lines printed before that field.
		buffer = trans.getVisualBuf();	
		return iRet;
	}
	
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

				
		// Fields are printed in packing order. Integers use the format "{0:d}" and the byte[]
		// strings go through printString.
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iId]", "{0:d}", new object[]{this.iId});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printString(ref destBuf, indent, separator, "[szName]", szName);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printString(ref destBuf, indent, separator, "[szVersion]", szVersion);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iChipCount]", "{0:d}", new object[]{this.iChipCount});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMaxLevel]", "{0:d}", new object[]{this.iMaxLevel});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMoneyAddtionBase]", "{0:d}", new object[]{this.iMoneyAddtionBase});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreAddtionBase]", "{0:d}", new object[]{this.iScoreAddtionBase});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iDamageBase]", "{0:d}", new object[]{this.iDamageBase});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iDamageAddtion]", "{0:d}", new object[]{this.iDamageAddtion});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iShape]", "{0:d}", new object[]{this.iShape});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iStarLevel]", "{0:d}", new object[]{this.iStarLevel});
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

				
		iRet = TdrBufUtil.printString(ref destBuf, indent, separator, "[szShowType]", szShowType);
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
		// Once the buffer checks pass, the result is always what the overload returns,
		// TDR_ERR_HAVE_NOT_SET_SIZEINFO, and sizeInfo is left as the caller set it.
		TdrError.ErrorType iRet = this.getSizeInfo(trans, ref sizeInfo);	
		return iRet;
	}
	
	
	/// <summary>
	/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or writing sizeInfo, so this
	/// record never reports a size.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}

}
