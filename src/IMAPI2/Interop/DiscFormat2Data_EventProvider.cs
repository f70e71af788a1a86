/*
 * Connects the COM connection point for DDiscFormat2DataEvents to a .NET Update event. The
 * constructor looks up the connection point on the container it is given. Each added handler is
 * wrapped in a DiscFormat2Data_SinkHelper, advised, and stored with its cookie in a table keyed by
 * the handler. Removing a handler unadvises it by that cookie. Dispose or the finalizer unadvises
 * every remaining sink and releases the connection point, all under a lock on the instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace IMAPI2.Interop
{ 
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class DiscFormat2Data_EventProvider : DiscFormat2Data_Event, IDisposable
    {
        IConnectionPoint m_connectionPoint = null;
        /// <summary>
        /// Maps each handler delegate to its sink helper; delegates compare by target and method,
        /// so a separately built but equal delegate finds the same entry.
        /// </summary>
        Hashtable m_aEventSinkHelpers = new Hashtable();

        public DiscFormat2Data_EventProvider(object pointContainer)
        {
            lock (this)
            {
                Guid IID_DDiscFormat2DataEvents =
                   typeof(DDiscFormat2DataEvents).GUID;

                // If the object lacks IConnectionPointContainer, the as cast yields null and the
                // next call throws NullReferenceException.
                IConnectionPointContainer pContainer =
                   pointContainer as IConnectionPointContainer;

                pContainer.FindConnectionPoint(ref IID_DDiscFormat2DataEvents,
                   out m_connectionPoint);
            }
        }

        public event DiscFormat2Data_EventHandler Update
        {
            add
            {
                lock (this)
                {
                    // A null handler makes the sink helper constructor throw ArgumentNullException
                    // before the table is touched.
                    DiscFormat2Data_SinkHelper sinkHelper =
                       new DiscFormat2Data_SinkHelper(value);

                    // Adding the same delegate twice throws before anything is advised.
                    if (m_aEventSinkHelpers.ContainsKey(sinkHelper.UpdateDelegate))
                        throw new ArgumentException("Handler already added");

                    int cookie = -1;
                    // Advise runs before the insert, so a throwing Advise leaves no entry; its
                    // cookie is what Unadvise needs later.
                    m_connectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.Cookie = cookie;

                    m_aEventSinkHelpers.Add(sinkHelper.UpdateDelegate,
                       sinkHelper);
                }
            }
            remove
            {
                lock (this)
                {
                    // The Hashtable indexer returns null for an unknown key, so removing a handler
                    // never added does nothing.
                    DiscFormat2Data_SinkHelper sinkHelper =
                       m_aEventSinkHelpers[value] as DiscFormat2Data_SinkHelper;

                    if (sinkHelper != null)
                    {
                        m_connectionPoint.Unadvise(sinkHelper.Cookie);
                        m_aEventSinkHelpers.Remove(sinkHelper.UpdateDelegate);
                    }
                }
            }
        }

        ~DiscFormat2Data_EventProvider()
        {
            Cleanup();
        }

        public void Dispose()
        {
            Cleanup();
            // Cleanup has already unadvised and released everything, so finalization is skipped.
            GC.SuppressFinalize(this);
        }

        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    foreach (DiscFormat2Data_SinkHelper sinkHelper in
                        m_aEventSinkHelpers.Values)
                    {
                        m_connectionPoint.Unadvise(sinkHelper.Cookie);
                    }

                    m_aEventSinkHelpers.Clear();
                    Marshal.ReleaseComObject(m_connectionPoint);
                }
                catch (SynchronizationLockException)
                {
                    // In case we are not in the MTA
                    return;
                }
            }
        }
    }  
}
