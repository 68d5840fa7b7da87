/*
 * Receives the six _IStatusEvents callbacks from the COM object and passes each one, with its
 * arguments unchanged, to the matching delegate field. Every method checks its delegate for null
 * first, because calling a null delegate would throw, so a callback with no handler returns with
 * no effect.
 */
namespace HPQUTILLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The sink one added handler is advised with. Only the delegate of the event it was added
    /// for is set; the other events reach the sink and are dropped.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class _IStatusEvents_SinkHelper : _IStatusEvents
    {
        /// <summary>
        /// Identifies this sink on the connection point; the event provider's Finalize passes it to
        /// Unadvise, so it must stay as it was when the sink was advised.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Each delegate field may be null, and a null field makes its callback do nothing.
        /// </summary>
        public _IStatusEvents_OnEnableStartEventHandler m_OnEnableStartDelegate;
        public _IStatusEvents_OnStatusPropertyEventHandler m_OnStatusPropertyDelegate;
        public _IStatusEvents_OnUnloadTaskEventHandler m_OnUnloadTaskDelegate;
        public _IStatusEvents_OnShareTaskEventHandler m_OnShareTaskDelegate;
        public _IStatusEvents_OnPrintTaskEventHandler m_OnPrintTaskDelegate;
        public _IStatusEvents_OnTaskNameEventHandler m_OnTaskNameDelegate;

        public void OnEnableStart(bool bEnable)
        {
            if (m_OnEnableStartDelegate != null)
            {
                m_OnEnableStartDelegate(bEnable);
            }
        }

        public void OnStatusProperty(string strName, string strValue)
        {
            if (m_OnStatusPropertyDelegate != null)
            {
                m_OnStatusPropertyDelegate(strName, strValue);
            }
        }

        /// <summary>
        /// The status integer goes on exactly as the COM object sent it.
        /// </summary>
        public void OnUnloadTask(int nStatus)
        {
            if (m_OnUnloadTaskDelegate != null)
            {
                m_OnUnloadTaskDelegate(nStatus);
            }
        }

        public void OnShareTask(int nStatus)
        {
            if (m_OnShareTaskDelegate != null)
            {
                m_OnShareTaskDelegate(nStatus);
            }
        }

        public void OnPrintTask(int nStatus)
        {
            if (m_OnPrintTaskDelegate != null)
            {
                m_OnPrintTaskDelegate(nStatus);
            }
        }

        public void OnTaskName(string strName)
        {
            if (m_OnTaskNameDelegate != null)
            {
                m_OnTaskNameDelegate(strName);
            }
        }
    }
}
