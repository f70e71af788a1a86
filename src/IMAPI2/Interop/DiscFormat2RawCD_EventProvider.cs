/*
 * Wraps the DDiscFormat2RawCDEvents COM connection point in a .NET Update event. The constructor
 * obtains the connection point from the supplied COM object. Each handler added is wrapped in a
 * sink helper and advised, and the helper is stored with its cookie in a hashtable keyed by the
 * delegate. Removing a handler unadvises by that cookie. Cleanup, called from Dispose or the
 * finalizer, unadvises every sink still registered and releases the connection point, and each of
 * these steps locks on the instance.
 */
namespace IMAPI2.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class DiscFormat2RawCD_EventProvider : DiscFormat2RawCD_Event, IDisposable
    {
        private IConnectionPoint m_connectionPoint;
        /// <summary>
        /// Keyed by handler delegate; each value is the sink helper holding its Advise cookie.
        /// </summary>
        private System.Collections.Hashtable m_aEventSinkHelpers = new System.Collections.Hashtable();

        public DiscFormat2RawCD_EventProvider(object pointContainer)
        {
            lock (this)
            {
                Guid riid = typeof(DDiscFormat2RawCDEvents).GUID;
                IConnectionPointContainer container = pointContainer as IConnectionPointContainer;
                // The as cast gives null for an object that is not an IConnectionPointContainer,
                // so this call then throws NullReferenceException.
                container.FindConnectionPoint(ref riid, out this.m_connectionPoint);
            }
        }

        public event DiscFormat2RawCD_EventHandler Update
        {
            add
            {
                lock (this)
                {
                    DiscFormat2RawCD_SinkHelper ns = new DiscFormat2RawCD_SinkHelper(value);
                    // Adding the same delegate twice throws before anything is advised.
                    if (this.m_aEventSinkHelpers.ContainsKey(ns.UpdateDelegate))
                        throw new ArgumentException("Handler already added");
                    int num;
                    this.m_connectionPoint.Advise(ns, out num);
                    // Stored so remove and Cleanup can detach this particular sink.
                    ns.Cookie = num;
                    this.m_aEventSinkHelpers.Add(ns.UpdateDelegate, ns);
                }
            }
            remove
            {
                lock (this)
                {
                    // The Hashtable indexer returns null for an absent key, so unknown handlers
                    // are ignored.
                    DiscFormat2RawCD_SinkHelper ns = this.m_aEventSinkHelpers[value] as DiscFormat2RawCD_SinkHelper;
                    if (ns != null)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                        this.m_aEventSinkHelpers.Remove(ns.UpdateDelegate);
                    }
                }
            }
        }

        ~DiscFormat2RawCD_EventProvider()
        {
            this.Cleanup();
        }

        public void Dispose()
        {
            this.Cleanup();
            // Keeps the finalizer from repeating Cleanup and releasing the connection point again.
            GC.SuppressFinalize(this);
        }

        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    foreach (DiscFormat2RawCD_SinkHelper ns in this.m_aEventSinkHelpers.Values)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                    }
                    this.m_aEventSinkHelpers.Clear();
                    // Comes after the loop because each Unadvise call goes through this connection
                    // point.
                    Marshal.ReleaseComObject(this.m_connectionPoint);
                }
                catch (System.Threading.SynchronizationLockException)
                {
                }
            }
        }
    }
}
