/*
 * Receives DDiscFormat2EraseEvents callbacks for one handler. It passes each Update on to the
 * wrapped delegate with the sender, elapsed seconds and estimated total seconds unchanged. The
 * erase event provider creates one per added handler and stores the Advise cookie here.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace IMAPI2.Interop
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DiscFormat2Erase_SinkHelper : DDiscFormat2EraseEvents
    {
        int m_dwCookie;
        DiscFormat2Erase_EventHandler m_UpdateDelegate;

        // constructor
        public DiscFormat2Erase_SinkHelper(
           DiscFormat2Erase_EventHandler eventHandler)
        {
            // This check is also what makes the provider's add accessor reject a null handler.
            if (eventHandler == null)
            {
                throw new System.ArgumentNullException(
                   "Delegate (callback function) cannot be null");
            }

            m_dwCookie = 0;  // no cookie yet
            m_UpdateDelegate = eventHandler;
        }

        // DDiscFormat2EraseEvents Members
        public void Update(object sender, int elapsedSeconds,
            int estimatedTotalSeconds)
        {
            m_UpdateDelegate(sender, elapsedSeconds, estimatedTotalSeconds);
        }

        // Properties
        public int Cookie
        {
            get { return m_dwCookie; }  // read cookie
            set { m_dwCookie = value; } // write cookie
        }

        /// <summary>
        /// The provider's table uses the delegate held here at add time as its key.
        /// </summary>
        public DiscFormat2Erase_EventHandler UpdateDelegate
        {
            get { return m_UpdateDelegate; }    // read event delegate
            set { m_UpdateDelegate = value; }  // write event delegate
        }
    }
}
