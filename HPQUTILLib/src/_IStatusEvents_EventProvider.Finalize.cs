namespace HPQUTILLib
{
    using System;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Collections;

    internal sealed partial class _IStatusEvents_EventProvider
    {
        /// <summary>
        /// The cleanup Dispose runs: unadvises every sink still listed and releases the
        /// connection point. Nothing is done while no handler is added.
        /// </summary>
        public void Finalize()
        {
            Monitor.Enter(this);

            try
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IStatusEvents_SinkHelper helper = (_IStatusEvents_SinkHelper)m_aEventSinkHelpers[i];
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            i++;
                        }
                        while (i < count);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
