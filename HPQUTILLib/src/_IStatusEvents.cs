/*
 * Declares the status events a COM object raises and maps them onto .NET event handlers.
 * _IStatusEvents is the source interface, with one method per event. Each delegate has the same
 * parameters as the _IStatusEvents method of the same name. _IStatusEvents_Event turns each event
 * into an add/remove pair. Its ComEventInterface attribute names _IStatusEvents_EventProvider as
 * the class that carries out those pairs on the object's connection point.
 */
namespace HPQUTILLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Handlers of each delegate type are called with the same argument values the COM object
    /// passes to the matching _IStatusEvents method.
    /// </summary>
    public delegate void _IStatusEvents_OnEnableStartEventHandler(bool bEnable);
    public delegate void _IStatusEvents_OnStatusPropertyEventHandler(string strName, string strValue);
    public delegate void _IStatusEvents_OnUnloadTaskEventHandler(int nStatus);
    public delegate void _IStatusEvents_OnShareTaskEventHandler(int nStatus);
    public delegate void _IStatusEvents_OnPrintTaskEventHandler(int nStatus);
    public delegate void _IStatusEvents_OnTaskNameEventHandler(string strName);

    /// <summary>
    /// The outgoing status event interface. The COM object calls these methods on every sink
    /// advised on its connection point for this interface ID.
    /// </summary>
    [Guid("602A39B8-C5F4-4552-947C-AACF872C5275")]
    public interface _IStatusEvents
    {
        void OnEnableStart(bool bEnable);
        void OnStatusProperty(string strName, string strValue);
        void OnUnloadTask(int nStatus);
        void OnShareTask(int nStatus);
        void OnPrintTask(int nStatus);
        void OnTaskName(string strName);
    }

    /// <summary>
    /// The status events as add and remove methods; _IStatusEvents_EventProvider implements them
    /// on the COM object's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IStatusEvents), typeof(_IStatusEvents_EventProvider))]
    public interface _IStatusEvents_Event
    {
        /// <summary>
        /// Each add_ method pairs with the remove_ method below it and takes the delegate type of
        /// the same event. When the provider's Finalize runs, it unadvises the sink of every
        /// handler still added.
        /// </summary>
        void add_OnEnableStart(_IStatusEvents_OnEnableStartEventHandler handler);
        void remove_OnEnableStart(_IStatusEvents_OnEnableStartEventHandler handler);
        void add_OnStatusProperty(_IStatusEvents_OnStatusPropertyEventHandler handler);
        void remove_OnStatusProperty(_IStatusEvents_OnStatusPropertyEventHandler handler);
        void add_OnUnloadTask(_IStatusEvents_OnUnloadTaskEventHandler handler);
        void remove_OnUnloadTask(_IStatusEvents_OnUnloadTaskEventHandler handler);
        void add_OnShareTask(_IStatusEvents_OnShareTaskEventHandler handler);
        void remove_OnShareTask(_IStatusEvents_OnShareTaskEventHandler handler);
        void add_OnPrintTask(_IStatusEvents_OnPrintTaskEventHandler handler);
        void remove_OnPrintTask(_IStatusEvents_OnPrintTaskEventHandler handler);
        void add_OnTaskName(_IStatusEvents_OnTaskNameEventHandler handler);
        void remove_OnTaskName(_IStatusEvents_OnTaskNameEventHandler handler);
    }
}
