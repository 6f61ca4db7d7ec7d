// The other half of the event providers in EventProviders.cs: the event interface's events, each
// forwarding to the provider's add_/remove_ method, and the cleanup that Dispose runs.
namespace CalraNia.Sdk
{
    internal sealed partial class NotificationEvents_EventProvider
    {
        /// <summary>
        /// Each explicit interface event passes the handler straight to the matching add_ or
        /// remove_ method, so += and -= on the interface get one sink per handler and that method's
        /// locking.
        /// </summary>
        event NotificationEvents_ConnectionStatusChangedEventEventHandler NotificationEvents_Event.ConnectionStatusChangedEvent { add { add_ConnectionStatusChangedEvent(value); } remove { remove_ConnectionStatusChangedEvent(value); } }
        event NotificationEvents_RecorderStatusNotificationEventEventHandler NotificationEvents_Event.RecorderStatusNotificationEvent { add { add_RecorderStatusNotificationEvent(value); } remove { remove_RecorderStatusNotificationEvent(value); } }
        event NotificationEvents_StorageStatusNotificationEventEventHandler NotificationEvents_Event.StorageStatusNotificationEvent { add { add_StorageStatusNotificationEvent(value); } remove { remove_StorageStatusNotificationEvent(value); } }
        event NotificationEvents_CameraNotificationEventEventHandler NotificationEvents_Event.CameraNotificationEvent { add { add_CameraNotificationEvent(value); } remove { remove_CameraNotificationEvent(value); } }
        event NotificationEvents_ProtectionStatusNotificationEventEventHandler NotificationEvents_Event.ProtectionStatusNotificationEvent { add { add_ProtectionStatusNotificationEvent(value); } remove { remove_ProtectionStatusNotificationEvent(value); } }
        event NotificationEvents_PropertyChangedNotificationEventEventHandler NotificationEvents_Event.PropertyChangedNotificationEvent { add { add_PropertyChangedNotificationEvent(value); } remove { remove_PropertyChangedNotificationEvent(value); } }

        /// <summary>
        /// Unadvises every sink and releases the connection point. Called by Dispose only: this method
        /// hides object.Finalize, so the garbage collector does not run it.
        /// </summary>
        public void Finalize()
        {
            // Takes the same lock on this that every add_ and remove_ method takes, so cleanup
            // cannot interleave with a subscription change.
            System.Threading.Monitor.Enter(this);
            // Any exception here is caught and dropped, so Dispose still reaches
            // GC.SuppressFinalize; if Unadvise throws partway, the sinks not yet reached stay
            // advised and both fields keep their values.
            try
            {
                // A null connection point means no handler is subscribed, so a second call, or one
                // before any add, does nothing.
                if (m_ConnectionPoint != null)
                {
                    // Ends every remaining subscription, across all six events, by the cookie
                    // saved at Advise.
                    foreach (NotificationEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    // Only a COM object has a reference count to release; a managed connection
                    // point is left to the garbage collector.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    // Nulling both fields returns the provider to its starting state, so a later
                    // add calls Init and finds the connection point anew.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Runs on every path, including after a swallowed exception, so the lock is always
                // released.
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class ClipRetrieveEvents_EventProvider
    {
        /// <summary>
        /// The three clip events share one sink list and connection point, so the cleanup below
        /// ends progress, error and completion subscriptions together.
        /// </summary>
        event ClipRetrieveEvents_ClipRetrieveProgressEventEventHandler ClipRetrieveEvents_Event.ClipRetrieveProgressEvent { add { add_ClipRetrieveProgressEvent(value); } remove { remove_ClipRetrieveProgressEvent(value); } }
        event ClipRetrieveEvents_ClipRetrieveErrorEventEventHandler ClipRetrieveEvents_Event.ClipRetrieveErrorEvent { add { add_ClipRetrieveErrorEvent(value); } remove { remove_ClipRetrieveErrorEvent(value); } }
        event ClipRetrieveEvents_ClipRetrieveCompleteEventEventHandler ClipRetrieveEvents_Event.ClipRetrieveCompleteEvent { add { add_ClipRetrieveCompleteEvent(value); } remove { remove_ClipRetrieveCompleteEvent(value); } }

        /// <summary>
        /// Unadvises every sink and releases the connection point. Called by Dispose only: this method
        /// hides object.Finalize, so the garbage collector does not run it.
        /// </summary>
        public void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    // Unadvises sinks for all three clip events, whichever delegate each holds.
                    foreach (ClipRetrieveEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class PtzEvents_EventProvider
    {
        /// <summary>
        /// The single session event forwards to add_PtzSessionEvent and remove_PtzSessionEvent, so
        /// every sink in this provider's list serves it.
        /// </summary>
        event PtzEvents_PtzSessionEventEventHandler PtzEvents_Event.PtzSessionEvent { add { add_PtzSessionEvent(value); } remove { remove_PtzSessionEvent(value); } }

        /// <summary>
        /// Unadvises every sink and releases the connection point. Called by Dispose only: this method
        /// hides object.Finalize, so the garbage collector does not run it.
        /// </summary>
        public void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    // As in the other providers, each session sink is unadvised by its cookie
                    // before the connection point is released.
                    foreach (PtzEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

}
