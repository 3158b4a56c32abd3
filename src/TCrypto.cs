/*
 * Keeps a value of type T in memory only in encoded form, with a one-byte checksum, and reports
 * tampering through a shared static handler. Subclasses supply the encode and decode steps. The
 * Value setter encodes the value and records the checksum, and the getter recomputes the checksum
 * and, on a mismatch, calls crackHandler and returns default(T).
 */
using UnityEngine;
using System;



[Serializable]
public class CryptoBase
{
    public static CrackHandler crackHandler = null;
    public CryptoBase()
    {
    }
    protected static void NotifyCrack()
    {
        if (crackHandler != null)
            crackHandler();
    }
}

[Serializable]
public class TCrypto<T> : CryptoBase
{
    protected byte CheckCode;
    protected long InternalValue;
    protected long tick;
    protected byte[] bytes = new byte[8];

    public TCrypto()
    {
        // The tick is read from the clock once per instance, so two wrappers that hold the same
        // value store different words.
        this.tick = DateTime.Now.Ticks;
    }

    private byte GetChecksum(long n)
    {
        byte b = 0;
        FastBitConv.GetBytes(n, bytes);

        for (int i = 0, len = bytes.Length; i < len; i++)
        {
            b = (byte)(b + bytes[i] & 0xff);
        }

        // Returns the two's complement of the byte sum; for example, a sum of 0x05 gives (0x05 ^
        // 0xff) + 1 = 0xFB.
        return (byte)((b ^ 0xff) + 1 & 0xff);
    }

    public T Value
    {
        set
        {
            InternalValue = Crypto_Set(value);
            this.CheckCode = GetChecksum(InternalValue);
        }
        get
        {
            if (GetChecksum(InternalValue) != this.CheckCode)
            {
                NotifyCrack();
                return default(T);
            }

            return Crypto_Get(InternalValue);
        }
    }

    protected virtual T Crypto_Get(long n)
    {
        return default(T);
    }
    protected virtual long Crypto_Set(T t)
    {
        return 0;
    }
}
