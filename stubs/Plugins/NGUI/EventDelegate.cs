// Stand-in for NGUI's EventDelegate (NGUI plug-in): a callback kept in a list (once) and run by Execute.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Exists(d => d.mCallback == callback))
            list.Add(new EventDelegate(callback));
    }

    internal static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
            d.mCallback();
    }
}
