/*
 * Bridges disc-master device notifications to .NET events. The constructor finds the device-event
 * connection point on the given COM object. Each event add wraps the handler in its own sink and
 * advises it, and the table keyed by the handler delegate keeps that sink with its cookie so that
 * remove can unadvise the same one. Dispose or the finalizer unadvises every remaining sink and
 * releases the connection point. All of these steps lock on the instance.
 */
namespace IMAPI2.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Forwards IMAPI2 disc-master device notifications to .NET handlers, with one advised sink
    /// per handler, stored under the handler so that remove can find it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class DiscMaster2_EventProvider : DiscMaster2_Event, IDisposable
    {
        private IConnectionPoint m_connectionPoint;
        private System.Collections.Hashtable m_aEventSinkHelpers = new System.Collections.Hashtable();

        public DiscMaster2_EventProvider(object pointContainer)
        {
            lock (this)
            {
                Guid riid = typeof(DDiscMaster2Events).GUID;
                // An object that is not an IConnectionPointContainer leaves container null, and
                // the next line throws NullReferenceException.
                IConnectionPointContainer container = pointContainer as IConnectionPointContainer;
                container.FindConnectionPoint(ref riid, out this.m_connectionPoint);
            }
        }

        public event DiscMaster2_NotifyDeviceAddedEventHandler NotifyDeviceAdded
        {
            // The handler fills only the device-added slot of the sink, so that sink answers only
            // device-added calls.
            add { Advise(value, new DiscMaster2_SinkHelper(value, null)); }
            remove { Unadvise(value); }
        }

        public event DiscMaster2_NotifyDeviceRemovedEventHandler NotifyDeviceRemoved
        {
            add { Advise(value, new DiscMaster2_SinkHelper(null, value)); }
            remove { Unadvise(value); }
        }

        private void Advise(Delegate handler, DiscMaster2_SinkHelper ns)
        {
            lock (this)
            {
                // Adding the same delegate twice throws before anything is advised.
                if (this.m_aEventSinkHelpers.ContainsKey(handler))
                    throw new ArgumentException("Handler already added");
                int num;
                // The cookie is written onto the sink before the table entry is added, so that
                // Unadvise and Cleanup can hand it back.
                this.m_connectionPoint.Advise(ns, out num);
                ns.Cookie = num;
                this.m_aEventSinkHelpers.Add(handler, ns);
            }
        }

        private void Unadvise(Delegate handler)
        {
            lock (this)
            {
                // The Hashtable indexer gives null for an unknown key, so removing a handler that
                // was never added does nothing.
                DiscMaster2_SinkHelper ns = this.m_aEventSinkHelpers[handler] as DiscMaster2_SinkHelper;
                if (ns != null)
                {
                    this.m_connectionPoint.Unadvise(ns.Cookie);
                    this.m_aEventSinkHelpers.Remove(handler);
                }
            }
        }

        ~DiscMaster2_EventProvider()
        {
            this.Cleanup();
        }

        public void Dispose()
        {
            this.Cleanup();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose and the finalizer both call this. Dispose then suppresses the finalizer, so on
        /// that path it runs once.
        /// </summary>
        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    foreach (DiscMaster2_SinkHelper ns in this.m_aEventSinkHelpers.Values)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                    }
                    this.m_aEventSinkHelpers.Clear();
                    Marshal.ReleaseComObject(this.m_connectionPoint);
                }
                catch (System.Threading.SynchronizationLockException)
                {
                }
            }
        }
    }
}
