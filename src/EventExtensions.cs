/*
 * Extension methods that raise an event delegate only when it is non-null, so a caller can fire an
 * event with no subscribers without a null check; the ParamsEventCallback form passes its params
 * array as one argument.
 */
using System;

/// <summary>
/// Raises an event only when it has handlers.
/// </summary>
public static class EventExtensions
{
    public static void Fire(this Action ev)
    {
        if (ev != null) ev();
    }

    public static void Fire(this Action<object> ev, object arg)
    {
        if (ev != null) ev(arg);
    }

    public static void Fire(this Action<object, object> ev, object arg1, object arg2)
    {
        if (ev != null) ev(arg1, arg2);
    }

    public static void Fire(this Action<object, object, object> ev, object arg1, object arg2, object arg3)
    {
        if (ev != null) ev(arg1, arg2, arg3);
    }

    public static void Fire(this zooEventManager.ParamsEventCallback ev, params object[] args)
    {
        if (ev != null) ev(args);
    }
}
