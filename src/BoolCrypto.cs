/*
 * Stores a bool in the TCrypto wrapper by XOR-masking 0 or 1 with a constant and the instance's
 * tick, so it is never held as a plain flag.
 */
using UnityEngine;
using System;


[Serializable]
public class BoolCrypto : TCrypto<bool>
{
    public BoolCrypto()
    {
        this.Value = false;
    }
    public BoolCrypto(bool b)
    {
        Value = b;
    }
    protected sealed override bool Crypto_Get(long n)
    {
        return (n ^ 10 ^ tick) == 1;
    }
    protected sealed override long Crypto_Set(bool n)
    {
        return (n == false ? 0 : 1) ^ 10 ^ tick;
    }
}
