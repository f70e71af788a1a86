/*
 * Connects the DDiscFormat2TrackAtOnceEvents COM connection point to a .NET Update event. The
 * constructor finds the connection point on the COM object it is given. Every handler added is
 * wrapped in a sink helper and advised, and the helper and its cookie are kept in a hashtable
 * keyed by the delegate. Removal unadvises that cookie and drops the entry. Cleanup, run by
 * Dispose or the finalizer, unadvises every sink left and releases the connection point, and each
 * of these steps locks on the instance.
 */
namespace IMAPI2.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class DiscFormat2TrackAtOnce_EventProvider : DiscFormat2TrackAtOnce_Event, IDisposable
    {
        private IConnectionPoint m_connectionPoint;
        /// <summary>
        /// Handler delegate to sink helper; the helper's Cookie identifies the advise to undo.
        /// </summary>
        private System.Collections.Hashtable m_aEventSinkHelpers = new System.Collections.Hashtable();

        public DiscFormat2TrackAtOnce_EventProvider(object pointContainer)
        {
            lock (this)
            {
                Guid riid = typeof(DDiscFormat2TrackAtOnceEvents).GUID;
                IConnectionPointContainer container = pointContainer as IConnectionPointContainer;
                // When pointContainer is not an IConnectionPointContainer, container is null and
                // this throws NullReferenceException.
                container.FindConnectionPoint(ref riid, out this.m_connectionPoint);
            }
        }

        public event DiscFormat2TrackAtOnce_EventHandler Update
        {
            add
            {
                lock (this)
                {
                    DiscFormat2TrackAtOnce_SinkHelper ns = new DiscFormat2TrackAtOnce_SinkHelper(value);
                    // Adding the same delegate twice throws before anything is advised.
                    if (this.m_aEventSinkHelpers.ContainsKey(ns.UpdateDelegate))
                        throw new ArgumentException("Handler already added");
                    int num;
                    this.m_connectionPoint.Advise(ns, out num);
                    // Recorded so the sink can be unadvised by remove or by Cleanup.
                    ns.Cookie = num;
                    this.m_aEventSinkHelpers.Add(ns.UpdateDelegate, ns);
                }
            }
            remove
            {
                lock (this)
                {
                    // Null for a delegate that was never added, which makes removing it a no-op.
                    DiscFormat2TrackAtOnce_SinkHelper ns = this.m_aEventSinkHelpers[value] as DiscFormat2TrackAtOnce_SinkHelper;
                    if (ns != null)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                        this.m_aEventSinkHelpers.Remove(ns.UpdateDelegate);
                    }
                }
            }
        }

        ~DiscFormat2TrackAtOnce_EventProvider()
        {
            this.Cleanup();
        }

        public void Dispose()
        {
            this.Cleanup();
            // Avoids a second Cleanup pass, with its second ReleaseComObject, when the finalizer
            // would run.
            GC.SuppressFinalize(this);
        }

        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    foreach (DiscFormat2TrackAtOnce_SinkHelper ns in this.m_aEventSinkHelpers.Values)
                    {
                        this.m_connectionPoint.Unadvise(ns.Cookie);
                    }
                    this.m_aEventSinkHelpers.Clear();
                    // Must follow the Unadvise loop, which still uses the connection point.
                    Marshal.ReleaseComObject(this.m_connectionPoint);
                }
                catch (System.Threading.SynchronizationLockException)
                {
                }
            }
        }
    }
}
