/*
 * Passes each MessageEvent from the COM object, with its message number and text unchanged, to
 * m_MessageEventDelegate, and returns quietly when that delegate is null.
 */
namespace HPQUTILLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The sink one added message handler is advised with.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class _IUiConnectionEvents_SinkHelper : _IUiConnectionEvents
    {
        /// <summary>
        /// The provider's Finalize passes this to Unadvise to detach the sink.
        /// </summary>
        public int m_dwCookie;
        public _IUiConnectionEvents_MessageEventEventHandler m_MessageEventDelegate;

        public void MessageEvent(int nMessage, string strText)
        {
            if (m_MessageEventDelegate != null)
            {
                m_MessageEventDelegate(nMessage, strText);
            }
        }
    }
}
