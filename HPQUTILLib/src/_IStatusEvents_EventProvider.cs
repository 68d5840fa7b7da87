/*
 * Bridges .NET event subscriptions to a COM connection point. Each add_ method wraps one handler
 * in a fresh sink helper, registers that sink through Advise, and keeps it in a shared list. The
 * matching remove_ method finds the helper in that list again and calls Unadvise with its cookie.
 * The connection point is looked up lazily on the first add. It is released, and the list dropped,
 * once the last helper of any event kind is removed, so a later add looks it up anew. All six
 * add/remove pairs share that one connection point and list and run under a lock on the provider
 * instance.
 */
namespace HPQUTILLib
{
    using System;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Collections;

    internal sealed partial class _IStatusEvents_EventProvider : _IStatusEvents_Event, IDisposable
    {
        /// <summary>
        /// COM source object from the constructor; Init asks it for the connection point each time
        /// setup is needed.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sink helpers for every event kind, in subscription order. It is null until the first add
        /// and again after the last remove, so removers check for null before reading Count.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not yet connected, or released after the last remove; every add_ method tests
        /// it to decide whether to call Init.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Callers hold the lock and call this only while the connection point is null. If
        /// FindConnectionPoint throws, the field stays null and the list is not replaced, so the
        /// next add simply tries again.
        /// </summary>
        private void Init()
        {
            Guid g = new Guid(new byte[] {0xb8, 0x39, 0x2a, 0x60, 0xf4, 0xc5, 0x52, 0x45, 
                                              0x94, 0x7c, 0xaa, 0xcf, 0x87, 0x2c, 0x52, 0x75});
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Locking on the provider serializes this with every other add and remove on the same
        /// instance.
        /// </summary>
        public void add_OnEnableStart(_IStatusEvents_OnEnableStartEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                // True on first use and again after the last remove released the connection point.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }

                _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                // Each handler gets its own sink and its own Advise call. The same handler added
                // twice therefore holds two cookies and needs two removes. The cookie is kept on
                // the helper because Unadvise needs exactly this cookie.
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                // The delegate and list entry come only after Advise succeeds; if Advise throws,
                // the list is unchanged.
                helper.m_OnEnableStartDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Scans the shared list for the first helper whose OnEnableStart delegate equals the
        /// handler. A handler never added, or a call before any add, changes nothing.
        /// </summary>
        public void remove_OnEnableStart(_IStatusEvents_OnEnableStartEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                // A null list, as before the first add or after the last remove, gives zero and
                // skips the loop.
                int count = m_aEventSinkHelpers != null ? m_aEventSinkHelpers.Count : 0;
                int i = 0;
                if (0 < count)
                {
                    do
                    {
                        _IStatusEvents_SinkHelper helper = (_IStatusEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Helpers made for other events leave this field null and are skipped.
                        // Delegate Equals compares target and method, so a separately created but
                        // equal delegate also matches.
                        if (helper.m_OnEnableStartDelegate != null
                            && helper.m_OnEnableStartDelegate.Equals(handler) == true)
                        {
                            // The helper leaves the list before Unadvise, so if Unadvise throws it
                            // is already gone from the list.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count was read before RemoveAt and covers helpers of every event, so
                            // this holds only when the removed helper was the last one overall.
                            // Example: with one OnEnableStart and one OnTaskName helper, count is
                            // 2 here and the connection point stays. Removing the remaining one
                            // then sees count 1 and releases it.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stopping at the first match also keeps i from indexing past the now
                            // shorter list.
                            break;
                        }
                        i++;
                    }
                    while (i < count);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same pattern as OnEnableStart, but the handler goes into the OnStatusProperty slot; each
        /// helper created here fills only that one slot.
        /// </summary>
        public void add_OnStatusProperty(_IStatusEvents_OnStatusPropertyEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }

                _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnStatusPropertyDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose OnStatusProperty delegate equals the handler, releasing
        /// the connection point when that helper was the last of any kind.
        /// </summary>
        public void remove_OnStatusProperty(_IStatusEvents_OnStatusPropertyEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                int count = m_aEventSinkHelpers != null ? m_aEventSinkHelpers.Count : 0;
                int i = 0;
                if (0 < count)
                {
                    do
                    {
                        _IStatusEvents_SinkHelper helper = (_IStatusEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_OnStatusPropertyDelegate != null
                            && helper.m_OnStatusPropertyDelegate.Equals(handler) == true)
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        i++;
                    }
                    while (i < count);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds an OnUnloadTask subscriber with its own sink and cookie, appended after helpers of
        /// all earlier subscriptions.
        /// </summary>
        public void add_OnUnloadTask(_IStatusEvents_OnUnloadTaskEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }

                _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnUnloadTaskDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches only helpers carrying an OnUnloadTask delegate. The count check below still
        /// counts helpers of all events.
        /// </summary>
        public void remove_OnUnloadTask(_IStatusEvents_OnUnloadTaskEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                int count = m_aEventSinkHelpers != null ? m_aEventSinkHelpers.Count : 0;
                int i = 0;
                if (0 < count)
                {
                    do
                    {
                        _IStatusEvents_SinkHelper helper = (_IStatusEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_OnUnloadTaskDelegate != null
                            && helper.m_OnUnloadTaskDelegate.Equals(handler) == true)
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        i++;
                    }
                    while (i < count);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Each call Advises a new sink, even when the same OnShareTask handler is already
        /// subscribed.
        /// </summary>
        public void add_OnShareTask(_IStatusEvents_OnShareTaskEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }

                _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnShareTaskDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one OnShareTask subscription at most per call, releasing shared state only when
        /// the list becomes empty.
        /// </summary>
        public void remove_OnShareTask(_IStatusEvents_OnShareTaskEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                int count = m_aEventSinkHelpers != null ? m_aEventSinkHelpers.Count : 0;
                int i = 0;
                if (0 < count)
                {
                    do
                    {
                        _IStatusEvents_SinkHelper helper = (_IStatusEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_OnShareTaskDelegate != null
                            && helper.m_OnShareTaskDelegate.Equals(handler) == true)
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        i++;
                    }
                    while (i < count);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an OnPrintTask handler, running Init first if the connection point was never
        /// found or was released.
        /// </summary>
        public void add_OnPrintTask(_IStatusEvents_OnPrintTaskEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }

                _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnPrintTaskDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first matching OnPrintTask helper; non-matching helpers are left in place
        /// and i advances past them.
        /// </summary>
        public void remove_OnPrintTask(_IStatusEvents_OnPrintTaskEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                int count = m_aEventSinkHelpers != null ? m_aEventSinkHelpers.Count : 0;
                int i = 0;
                if (0 < count)
                {
                    do
                    {
                        _IStatusEvents_SinkHelper helper = (_IStatusEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_OnPrintTaskDelegate != null
                            && helper.m_OnPrintTaskDelegate.Equals(handler) == true)
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        i++;
                    }
                    while (i < count);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an OnTaskName handler through a new sink helper and its own Advise cookie.
        /// </summary>
        public void add_OnTaskName(_IStatusEvents_OnTaskNameEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }

                _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnTaskNameDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose OnTaskName delegate equals the handler; with no helpers
        /// present nothing happens.
        /// </summary>
        public void remove_OnTaskName(_IStatusEvents_OnTaskNameEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                int count = m_aEventSinkHelpers != null ? m_aEventSinkHelpers.Count : 0;
                int i = 0;
                if (0 < count)
                {
                    do
                    {
                        _IStatusEvents_SinkHelper helper = (_IStatusEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_OnTaskNameDelegate != null
                            && helper.m_OnTaskNameDelegate.Equals(handler) == true)
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        i++;
                    }
                    while (i < count);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only stores the container, and no COM call is made until the first add. An object that
        /// is not a connection point container therefore fails here with an InvalidCastException. A
        /// missing event interface surfaces only on the first add.
        /// </summary>
        public _IStatusEvents_EventProvider(object objConnectionPointContainer)
        {
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)objConnectionPointContainer;
        }

        /// <summary>
        /// Runs the finalizer logic directly, then tells the GC not to call the finalizer for this
        /// object later.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
