using System.Text;
using tsf4g_tdr_csharp;
using Xunit;
using zoo;

public class TdrRecordTests
{
    private const TdrError.ErrorType OK = TdrError.ErrorType.TDR_NO_ERROR;

    private static BoardConfig Row()
    {
        BoardConfig row = new BoardConfig();
        row.iID = 7;
        Encoding.ASCII.GetBytes("level").CopyTo(row.szKeyWord, 0);
        Encoding.ASCII.GetBytes("1,2,3").CopyTo(row.szData1, 0);
        return row;
    }

    // Packed layout: iID at 0, szKeyWord's length prefix at 4, "level\0" at 8..13, szData1 after.
    private static byte[] Packed(out int used)
    {
        byte[] buf = new byte[4096];
        used = 0;
        Assert.Equal(OK, Row().pack(ref buf, buf.Length, ref used, 0));
        return buf;
    }

    private static string Str(byte[] text)
    {
        return Encoding.ASCII.GetString(text, 0, TdrTypeUtil.cstrlen(text));
    }

    private static TdrError.ErrorType Unpack(byte[] buf, int size, BoardConfig into)
    {
        int used = 0;
        return into.unpack(ref buf, size, ref used, 0);
    }

    [Fact]
    public void PackThenUnpackInNetworkOrder()
    {
        byte[] buf = Packed(out int used);
        Assert.Equal(new byte[] { 0, 0, 0, 7, 0, 0, 0, 6 }, buf[..8]);
        BoardConfig back = new BoardConfig();
        Assert.Equal(OK, Unpack(buf, used, back));
        Assert.Equal(7, back.iID);
        Assert.Equal("level", Str(back.szKeyWord));
        Assert.Equal("1,2,3", Str(back.szData1));
    }

    [Fact]
    public void LoadReadsFixedSlotsLittleEndian()
    {
        BoardConfig row = Row();
        byte[] buf = new byte[4 + 9 * 256];
        TdrWriteBuf dest = new TdrWriteBuf(ref buf, buf.Length);
        dest.disableEndian();
        Assert.Equal(OK, dest.writeInt32(row.iID));
        Assert.Equal(OK, dest.writeCString(row.szKeyWord, 256));
        Assert.Equal(OK, dest.writeCString(row.szData1, 256));
        Assert.Equal(OK, dest.reserve(7 * 256));
        Assert.Equal(new byte[] { 7, 0, 0, 0 }, buf[..4]);
        BoardConfig back = new BoardConfig();
        int used = 0;
        Assert.Equal(OK, back.load(ref buf, buf.Length, ref used, 0));
        Assert.Equal(buf.Length, used);
        Assert.Equal(7, back.iID);
        Assert.Equal("1,2,3", Str(back.szData1));
    }

    [Fact]
    public void UnpackOfTruncatedRowIsShortBuffer()
    {
        byte[] buf = Packed(out int used);
        Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ, Unpack(buf, used - 1, new BoardConfig()));
    }

    [Fact]
    public void PackIntoSmallBufferIsShortBuffer()
    {
        byte[] buf = new byte[16];
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE, Row().pack(ref buf, buf.Length, ref used, 0));
    }

    [Fact]
    public void PackOfUnterminatedStringIsTooBig()
    {
        BoardConfig row = Row();
        System.Array.Fill(row.szData1, (byte)'x');
        byte[] buf = new byte[4096];
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG, row.pack(ref buf, buf.Length, ref used, 0));
    }

    [Fact]
    public void UnpackOfZeroLengthStringIsTooSmall()
    {
        byte[] buf = Packed(out int used);
        buf[7] = 0;
        Assert.Equal(TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL, Unpack(buf, used, new BoardConfig()));
    }

    [Fact]
    public void UnpackOfStringWithoutTerminatorIsConflict()
    {
        byte[] buf = Packed(out int used);
        buf[13] = (byte)'x';
        Assert.Equal(TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT, Unpack(buf, used, new BoardConfig()));
    }
}
