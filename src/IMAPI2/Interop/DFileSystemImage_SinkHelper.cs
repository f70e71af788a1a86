/*
 * Turns progress callbacks from an image-building COM object into calls on a .NET delegate. The
 * sink is advised on a connection point, and the cookie returned is kept in Cookie for the
 * matching Unadvise. Each Update is passed on unchanged to the handler.
 */
using System;
using System.Runtime.InteropServices;

namespace IMAPI2.Interop {
    /// <summary>
    /// COM sink passed to IConnectionPoint.Advise; each Update call is forwarded to the delegate.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DFileSystemImage_SinkHelper : DFileSystemImageEvents {
        int m_dwCookie;
        DFileSystemImage_EventHandler m_UpdateDelegate;

        /// <summary>
        /// The constructor rejects a null handler. The UpdateDelegate setter does no such check, so
        /// if null is assigned there the next Update throws NullReferenceException.
        /// </summary>
        internal DFileSystemImage_SinkHelper(DFileSystemImage_EventHandler eventHandler) {
            if (eventHandler == null) {
                throw new System.ArgumentNullException("Delegate (callback function) cannot be null");
            }
            m_dwCookie = 0; // no cookie yet
            m_UpdateDelegate = eventHandler;
        }

        // DFileSystemImageEvents Members
        public void Update(object sender, string currentFile, int copiedSectors, int totalSectors) {
            m_UpdateDelegate(sender, currentFile, copiedSectors, totalSectors);
        }

        public int Cookie {
            get { return m_dwCookie; }
            set { m_dwCookie = value; }
        }

        public DFileSystemImage_EventHandler UpdateDelegate {
            get { return m_UpdateDelegate; }
            set { m_UpdateDelegate = value; }
        }
    }
}
