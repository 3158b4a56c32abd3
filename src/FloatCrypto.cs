/*
 * Provides TCrypto subclasses for float, int and long that keep each value XOR-masked with a
 * constant and the instance's tick. The float version works on the value's four bytes through two
 * reusable eight-byte buffers, the int version works on the low 32 bits, and the long version
 * masks all 64 bits with a wider constant.
 */
using UnityEngine;
using System;

[Serializable]
public class FloatCrypto : TCrypto<float>
{
    byte[] buff0 = new byte[8];
    byte[] buff1 = new byte[8];
    public FloatCrypto()
    {
        this.Value = 0;
    }
    public FloatCrypto(float n)
    {
        this.Value = n;
    }
    protected sealed override float Crypto_Get(long n)
    {
        FastBitConv.GetBytes(n, buff0);
        FastBitConv.GetBytes(tick, buff1);

        // Only the first four bytes are masked and read back because a float is four bytes wide;
        // the upper four bytes of buff0 are ignored by ToSingle and ToInt32.
        for (int i = 0; i < 4; i++)
        {
            buff0[i] = (byte)(buff0[i] ^ 10 ^ buff1[i]);
        }

        return BitConverter.ToSingle(buff0, 0);
    }
    protected sealed override long Crypto_Set(float n)
    {
        FastBitConv.GetBytes(n, buff0);
        FastBitConv.GetBytes(tick, buff1);

        for (int i = 0; i < 4; i++)
        {
            buff0[i] = (byte)(buff0[i] ^ 10 ^ buff1[i]);
        }

        return BitConverter.ToInt32(buff0, 0);
    }
}

[Serializable]
public class IntCrypto : TCrypto<int>
{
	public IntCrypto()
	{
        Value = 0;
	}
	public IntCrypto(int n)
	{
		Value = n;
	}
	protected sealed override int Crypto_Get(long n)
	{
        // Masking with 0xffffffff keeps the low 32 bits, so the cast back to int restores the
        // value that Crypto_Set masked.
        return (int)((n ^ 10 ^ tick) & 0xffffffff);
	}
    protected sealed override long Crypto_Set(int t)
	{
        return t ^ 10 ^ (int)(tick & 0xffffffff);
	}
}

[Serializable]
public class LongCrypto : TCrypto<long>
{
    public LongCrypto()
    {
        this.Value = 0;
    }
    public LongCrypto(long n)
    {
        this.Value = n;
    }
    protected sealed override long Crypto_Get(long n)
    {
        return n ^ 0x12345678 ^ tick; 
    }
    protected sealed override long Crypto_Set(long t)
    {
        return t ^ 0x12345678 ^ tick; 
    }
}
