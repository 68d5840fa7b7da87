/*
 * Connects .NET handlers for a single MessageEvent to a COM connection point. The first add looks
 * up the connection point by GUID, each add Advises a new sink helper and stores it, and each
 * remove Unadvises the first helper whose delegate matches. The connection point is released and
 * the list dropped once the last helper goes. All changes run under a lock on the provider
 * instance.
 */
namespace HPQUTILLib
{
    using System;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Collections;

    internal sealed partial class _IUiConnectionEvents_EventProvider : _IUiConnectionEvents_Event, IDisposable
    {
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called under the lock only while the connection point is null; a failing lookup leaves
        /// it null for the next add to retry.
        /// </summary>
        private void Init()
        {
            Guid g = new Guid(new byte[] {0xcb, 0x23, 0x8, 0x28, 0xec, 0x53, 0xb9, 0x46, 
                                              0x8f, 0x7a, 0xc9, 0x26, 0x81, 0x9c, 0xce, 0xe1});
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each call Advises a separate sink and keeps its cookie on the helper, so Unadvise can
        /// later target just that sink.
        /// </summary>
        public void add_MessageEvent(_IUiConnectionEvents_MessageEventEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }

                _IUiConnectionEvents_SinkHelper helper = new _IUiConnectionEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_MessageEventDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_MessageEvent(_IUiConnectionEvents_MessageEventEventHandler handler)
        {
            Monitor.Enter(this);

            try
            {
                // Null list before the first add or after the last remove gives zero, making the
                // remove a no-op.
                int count = m_aEventSinkHelpers != null ? m_aEventSinkHelpers.Count : 0;
                int i = 0;
                if (0 < count)
                {
                    do
                    {
                        _IUiConnectionEvents_SinkHelper helper = (_IUiConnectionEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_MessageEventDelegate != null
                            && helper.m_MessageEventDelegate.Equals(handler) == true)
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // This provider has one event, so count is the number of MessageEvent
                            // helpers before removal; 1 means the list is now empty.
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
        /// Stores the container only; the cast fails here if the object is not a connection point
        /// container.
        /// </summary>
        public _IUiConnectionEvents_EventProvider(object objConnectionPointContainer)
        {
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)objConnectionPointContainer;
        }

        /// <summary>
        /// Runs the finalizer logic at once and tells the GC to skip the later finalizer call.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
