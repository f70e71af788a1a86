/*
 * Receives device-added and device-removed calls from IMAPI2 and forwards each to its delegate
 * when one is set. The provider builds one sink per handler and fills exactly one slot. Cookie
 * carries the value from Advise so that the provider can later unadvise this sink.
 */
using System;
using System.Runtime.InteropServices;

namespace IMAPI2.Interop {
    /// <summary>
    /// COM sink passed to IConnectionPoint.Advise for one handler, either of devices added or of
    /// devices removed; the other notification is ignored.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DiscMaster2_SinkHelper : DDiscMaster2Events {
        int m_dwCookie;
        DiscMaster2_NotifyDeviceAddedEventHandler m_NotifyDeviceAddedDelegate;
        DiscMaster2_NotifyDeviceRemovedEventHandler m_NotifyDeviceRemovedDelegate;

        internal DiscMaster2_SinkHelper(DiscMaster2_NotifyDeviceAddedEventHandler added, DiscMaster2_NotifyDeviceRemovedEventHandler removed) {
            // Only the case where both are null is rejected. One null slot is the normal case, and
            // if both were set, both notifications would be forwarded.
            if (added == null && removed == null) {
                throw new System.ArgumentNullException("Delegate (callback function) cannot be null");
            }
            m_dwCookie = 0; // no cookie yet
            m_NotifyDeviceAddedDelegate = added;
            m_NotifyDeviceRemovedDelegate = removed;
        }

        // DDiscMaster2Events Members
        public void NotifyDeviceAdded(object sender, string uniqueId) {
            // The null check lets a sink built for the other event return without doing anything.
            if (m_NotifyDeviceAddedDelegate != null)
                m_NotifyDeviceAddedDelegate(sender, uniqueId);
        }

        public void NotifyDeviceRemoved(object sender, string uniqueId) {
            if (m_NotifyDeviceRemovedDelegate != null)
                m_NotifyDeviceRemovedDelegate(sender, uniqueId);
        }

        public int Cookie {
            get { return m_dwCookie; }
            set { m_dwCookie = value; }
        }
    }
}
