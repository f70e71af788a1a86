/*
 * Turns the COM connection point for DFileSystemImageEvents into a .NET Update event. The
 * constructor looks up the connection point on the given COM object. Each added handler is wrapped
 * in a sink helper, advised, and stored with its cookie in a hashtable keyed by the delegate.
 * Removal unadvises by that cookie. Cleanup, reached from Dispose or the finalizer, unadvises
 * every remaining sink and releases the connection point, and each of these steps locks on the
 * instance.
 */
namespace IMAPI2.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class DFileSystemImage_EventProvider : DFileSystemImage_Event, IDisposable
    {
        private IConnectionPoint m_connectionPoint;
        /// <summary>
        /// Maps each handler delegate to its sink helper, whose Cookie is what Unadvise needs.
        /// </summary>
        private System.Collections.Hashtable m_aEventSinkHelpers = new System.Collections.Hashtable();

        public DFileSystemImage_EventProvider(object pointContainer)
        {
            lock (this)
            {
                Guid riid = typeof(DFileSystemImageEvents).GUID;
                IConnectionPointContainer container = pointContainer as IConnectionPointContainer;
                // If pointContainer is not an IConnectionPointContainer, the as cast yields null
                // and this call throws NullReferenceException.
                container.FindConnectionPoint(ref riid, out this.m_connectionPoint);
            }
        }

        public event DFileSystemImage_EventHandler Update
        {
            add
            {
                lock (this)
                {
                    DFileSystemImage_SinkHelper ns = new DFileSystemImage_SinkHelper(value);
                    // Adding the same delegate twice throws before anything is advised.
                    if (this.m_aEventSinkHelpers.ContainsKey(ns.UpdateDelegate))
                        throw new ArgumentException("Handler already added");
                    int num;
                    this.m_connectionPoint.Advise(ns, out num);
                    // The cookie is kept so remove and Cleanup can detach exactly this sink.
                    ns.Cookie = num;
                    this.m_aEventSinkHelpers.Add(ns.UpdateDelegate, ns);
                }
            }
            remove
            {
                lock (this)
                {
                    // The Hashtable indexer gives null for an unknown key, so removing a handler
                    // that was never added does nothing.
                    DFileSystemImage_SinkHelper ns = this.m_aEventSinkHelpers[value] as DFileSystemImage_SinkHelper;
                    if (ns != null)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                        this.m_aEventSinkHelpers.Remove(ns.UpdateDelegate);
                    }
                }
            }
        }

        ~DFileSystemImage_EventProvider()
        {
            this.Cleanup();
        }

        public void Dispose()
        {
            this.Cleanup();
            // Stops the finalizer from running Cleanup and releasing the connection point a second
            // time.
            GC.SuppressFinalize(this);
        }

        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    foreach (DFileSystemImage_SinkHelper ns in this.m_aEventSinkHelpers.Values)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                    }
                    this.m_aEventSinkHelpers.Clear();
                    // Runs after every sink is unadvised, since Unadvise needs the connection
                    // point still alive.
                    Marshal.ReleaseComObject(this.m_connectionPoint);
                }
                catch (System.Threading.SynchronizationLockException)
                {
                }
            }
        }
    }
}
