/*
 * Forwards raw CD write progress from a COM event source to a .NET delegate, one sink per advised
 * handler. Update passes its two arguments through untouched. The integer Cookie records the
 * connection point's registration so the sink can be detached.
 */
using System;
using System.Runtime.InteropServices;

namespace IMAPI2.Interop {
    /// <summary>
    /// COM sink passed to IConnectionPoint.Advise; each Update call is forwarded to the delegate.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DiscFormat2RawCD_SinkHelper : DDiscFormat2RawCDEvents {
        int m_dwCookie;
        DiscFormat2RawCD_EventHandler m_UpdateDelegate;

        /// <summary>
        /// A null handler fails here at once rather than on the first Update; replacing it through
        /// UpdateDelegate has no such check.
        /// </summary>
        internal DiscFormat2RawCD_SinkHelper(DiscFormat2RawCD_EventHandler eventHandler) {
            if (eventHandler == null) {
                throw new System.ArgumentNullException("Delegate (callback function) cannot be null");
            }
            m_dwCookie = 0; // no cookie yet
            m_UpdateDelegate = eventHandler;
        }

        // DDiscFormat2RawCDEvents Members
        public void Update(object sender, object progress) {
            m_UpdateDelegate(sender, progress);
        }

        public int Cookie {
            get { return m_dwCookie; }
            set { m_dwCookie = value; }
        }

        public DiscFormat2RawCD_EventHandler UpdateDelegate {
            get { return m_UpdateDelegate; }
            set { m_UpdateDelegate = value; }
        }
    }
}
