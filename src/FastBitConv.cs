/*
 * Writes the raw in-memory bytes of a primitive value to the start of a caller's array without
 * allocating, by pinning the array and storing through a typed pointer. Bytes come out in the
 * machine's native order, and the array must be at least as long as the value's size.
 */
using UnityEngine;

public static class FastBitConv
{
    public static void GetBytes(bool value, byte[] target)
    {
        target[0] = value ? (byte)1 : (byte)0;
    }

    /// <summary>
    /// Writes two bytes; any bytes past the value's size keep their previous contents.
    /// </summary>
    public static unsafe void GetBytes(char value, byte[] target)
    {
        fixed (byte* pbyte = target)
        {
            *((char*)pbyte) = value;
        }
    }
    
    public static unsafe void GetBytes(short value, byte[] target)
    {
        fixed (byte* pbyte = target)
        {
            *((short*)pbyte) = value;
        }
    }
    
    public static unsafe void GetBytes(int value, byte[] target)
    {
        fixed (byte* pbyte = target)
        {
            *((int*)pbyte) = value;
        }
    }
    
    /// <summary>
    /// Callers in this program pass eight-byte buffers, and this overload fills them completely.
    /// </summary>
    public static unsafe void GetBytes(long value, byte[] target)
    {
        fixed (byte* pbyte = target)
        {
            *((long*)pbyte) = value;
        }
    }
    
    public static unsafe void GetBytes(float value, byte[] target)
    {
        fixed (byte* pbyte = target)
        {
            *((float*)pbyte) = value;
        }
    }
    
    public static unsafe void GetBytes(double value, byte[] target)
    {
        fixed (byte* pbyte = target)
        {
            *((double*)pbyte) = value;
        }
    }
}
