/*
 * Delegate types that convert one input value into an output value.
 */
using System;
using ProtoBuf;

namespace LitJson
{
    internal delegate object ImporterFunc(Object input);
    public delegate TValue ImporterFunc<TJson,TValue>(TJson input);
}
