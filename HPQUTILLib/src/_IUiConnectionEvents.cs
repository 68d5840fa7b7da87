namespace HPQUTILLib
{
    using System;
    using System.Runtime.InteropServices;

    public delegate void _IUiConnectionEvents_MessageEventEventHandler(int nMessage, string strText);

    /// <summary>
    /// The outgoing UI message interface. The COM object calls MessageEvent on every sink advised
    /// on its connection point for this interface ID.
    /// </summary>
    [Guid("280823CB-53EC-46B9-8F7A-C926819CCEE1")]
    public interface _IUiConnectionEvents
    {
        void MessageEvent(int nMessage, string strText);
    }

    /// <summary>
    /// The message event as add and remove methods; _IUiConnectionEvents_EventProvider implements
    /// them on the COM object's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IUiConnectionEvents), typeof(_IUiConnectionEvents_EventProvider))]
    public interface _IUiConnectionEvents_Event
    {
        void add_MessageEvent(_IUiConnectionEvents_MessageEventEventHandler handler);
        void remove_MessageEvent(_IUiConnectionEvents_MessageEventEventHandler handler);
    }
}
