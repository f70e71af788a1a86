/*
 * Exposes the DWriteEngine2Events COM connection point as a .NET Update event. The constructor
 * finds the connection point on the passed COM object. Adding a handler wraps it in a sink helper,
 * advises it and records the helper, with its cookie, in a hashtable keyed by the delegate.
 * Removing looks the helper up and unadvises by cookie. Dispose or the finalizer runs Cleanup,
 * which unadvises all remaining sinks and then releases the connection point, and each of these
 * steps locks on the instance.
 */
namespace IMAPI2.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class DWriteEngine2_EventProvider : DWriteEngine2_Event, IDisposable
    {
        private IConnectionPoint m_connectionPoint;
        /// <summary>
        /// Delegate-to-sink-helper map; the helper carries the Advise cookie.
        /// </summary>
        private System.Collections.Hashtable m_aEventSinkHelpers = new System.Collections.Hashtable();

        public DWriteEngine2_EventProvider(object pointContainer)
        {
            lock (this)
            {
                Guid riid = typeof(DWriteEngine2Events).GUID;
                IConnectionPointContainer container = pointContainer as IConnectionPointContainer;
                // A pointContainer that is not an IConnectionPointContainer makes container null,
                // and this line throws NullReferenceException.
                container.FindConnectionPoint(ref riid, out this.m_connectionPoint);
            }
        }

        public event DWriteEngine2_EventHandler Update
        {
            add
            {
                lock (this)
                {
                    DWriteEngine2_SinkHelper ns = new DWriteEngine2_SinkHelper(value);
                    // Adding the same delegate twice throws before anything is advised.
                    if (this.m_aEventSinkHelpers.ContainsKey(ns.UpdateDelegate))
                        throw new ArgumentException("Handler already added");
                    int num;
                    this.m_connectionPoint.Advise(ns, out num);
                    // Saved so this sink can later be unadvised individually or during Cleanup.
                    ns.Cookie = num;
                    this.m_aEventSinkHelpers.Add(ns.UpdateDelegate, ns);
                }
            }
            remove
            {
                lock (this)
                {
                    // A missing key yields null here, so removing an unknown handler is a no-op.
                    DWriteEngine2_SinkHelper ns = this.m_aEventSinkHelpers[value] as DWriteEngine2_SinkHelper;
                    if (ns != null)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                        this.m_aEventSinkHelpers.Remove(ns.UpdateDelegate);
                    }
                }
            }
        }

        ~DWriteEngine2_EventProvider()
        {
            this.Cleanup();
        }

        public void Dispose()
        {
            this.Cleanup();
            // Prevents a second Cleanup, and a second ReleaseComObject, from the finalizer.
            GC.SuppressFinalize(this);
        }

        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    foreach (DWriteEngine2_SinkHelper ns in this.m_aEventSinkHelpers.Values)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                    }
                    this.m_aEventSinkHelpers.Clear();
                    // Released only after all sinks are unadvised through it.
                    Marshal.ReleaseComObject(this.m_connectionPoint);
                }
                catch (System.Threading.SynchronizationLockException)
                {
                }
            }
        }
    }
}
