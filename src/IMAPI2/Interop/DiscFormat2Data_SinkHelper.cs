/*
 * Serves as the COM sink for DDiscFormat2DataEvents: the data event provider creates one per added
 * handler, and each Update callback is passed on to the wrapped delegate with sender and args
 * unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace IMAPI2.Interop {
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DiscFormat2Data_SinkHelper : DDiscFormat2DataEvents {
        /// <summary>
        /// Connection-point cookie; zero until the provider stores the value returned by Advise.
        /// </summary>
        int m_dwCookie;
        DiscFormat2Data_EventHandler m_UpdateDelegate;

        // constructor
        internal DiscFormat2Data_SinkHelper(DiscFormat2Data_EventHandler eventHandler) {
            if (eventHandler == null) {
                throw new System.ArgumentNullException("Delegate (callback function) cannot be null");
            }

            m_dwCookie = 0; // no cookie yet
            m_UpdateDelegate = eventHandler;
        }

        // DDiscFormat2DataEvents Members
        public void Update(object sender, object args) {
            m_UpdateDelegate(sender, args);
        }

        // Properties
        public int Cookie {
            get { return m_dwCookie; }  // read cookie
            set { m_dwCookie = value; } // write cookie
        }

        /// <summary>
        /// The provider keys its table by the delegate held here when the handler is added.
        /// </summary>
        public DiscFormat2Data_EventHandler UpdateDelegate {
            get { return m_UpdateDelegate; }    // read event delegate
            set { m_UpdateDelegate = value; }  // write event delegate
        }
    }
}
