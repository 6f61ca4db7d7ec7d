/*
 * Connects managed delegates to COM connection-point events raised by a recorder object, in three
 * groups: general notifications, clip retrieval and pan-tilt-zoom sessions. Each group pairs a
 * sink helper with an event provider. The sink helper implements the outgoing interface and
 * forwards each callback to the delegate it holds. The event provider looks up the connection
 * point on the first subscription, advises one new sink per added handler, and keeps the sinks
 * with their cookies in a list. Removing a handler unadvises the first sink holding an equal
 * delegate and, once the list empties, releases the connection point (through COM when it is a COM
 * object; one that a managed container hands out has no COM reference to release) so the next add
 * starts fresh.
 */
namespace CalraNia.Sdk
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;


    /// <summary>
    /// Receives notification callbacks from the COM source and forwards them to managed handlers.
    /// One instance is created per added handler. The provider sets exactly one of its delegate
    /// fields, so the other five callbacks on that instance reach a null field and return without
    /// doing anything.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class NotificationEvents_SinkHelper : NotificationEvents
    {
        /// <summary>
        /// Handler for connection status changes; stays null unless this sink was created by
        /// add_ConnectionStatusChangedEvent.
        /// </summary>
        public NotificationEvents_ConnectionStatusChangedEventEventHandler m_ConnectionStatusChangedEventDelegate;
        /// <summary>
        /// Handler for recorder status; set only by add_RecorderStatusNotificationEvent.
        /// </summary>
        public NotificationEvents_RecorderStatusNotificationEventEventHandler m_RecorderStatusNotificationEventDelegate;
        /// <summary>
        /// Handler for storage status; set only by add_StorageStatusNotificationEvent.
        /// </summary>
        public NotificationEvents_StorageStatusNotificationEventEventHandler m_StorageStatusNotificationEventDelegate;
        /// <summary>
        /// Handler for camera notifications; set only by add_CameraNotificationEvent.
        /// </summary>
        public NotificationEvents_CameraNotificationEventEventHandler m_CameraNotificationEventDelegate;
        /// <summary>
        /// Handler for protection status; set only by add_ProtectionStatusNotificationEvent.
        /// </summary>
        public NotificationEvents_ProtectionStatusNotificationEventEventHandler m_ProtectionStatusNotificationEventDelegate;
        /// <summary>
        /// Handler for property changes; set only by add_PropertyChangedNotificationEvent.
        /// </summary>
        public NotificationEvents_PropertyChangedNotificationEventEventHandler m_PropertyChangedNotificationEventDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink; the matching remove method
        /// passes it back to Unadvise to end this one subscription.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Called by the COM source; passes the sender and arguments unchanged to the stored
        /// handler, if there is one.
        /// </summary>
        public void ConnectionStatusChangedEvent(CalraNia.Sdk.Recorders.Recorder sender, IConnectionStatusChangedEventArgs eventArgs)
        {
            // The null check lets a sink created for another event ignore this callback instead of
            // throwing NullReferenceException.
            if (m_ConnectionStatusChangedEventDelegate != null)
                m_ConnectionStatusChangedEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Forwards recorder status notifications; it does nothing when this sink was created for a
        /// different event.
        /// </summary>
        public void RecorderStatusNotificationEvent(CalraNia.Sdk.Recorders.Recorder sender, IRecorderStatusNotificationEventArgs eventArgs)
        {
            if (m_RecorderStatusNotificationEventDelegate != null)
                m_RecorderStatusNotificationEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Forwards storage status notifications to the stored handler, or does nothing when none
        /// is set.
        /// </summary>
        public void StorageStatusNotificationEvent(CalraNia.Sdk.Recorders.Recorder sender, IStorageStatusNotificationEventArgs eventArgs)
        {
            if (m_StorageStatusNotificationEventDelegate != null)
                m_StorageStatusNotificationEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Forwards camera notifications to the stored handler, or does nothing when none is set.
        /// </summary>
        public void CameraNotificationEvent(CalraNia.Sdk.Recorders.Recorder sender, ICameraNotificationEventArgs eventArgs)
        {
            if (m_CameraNotificationEventDelegate != null)
                m_CameraNotificationEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Forwards protection status notifications to the stored handler, or does nothing when
        /// none is set.
        /// </summary>
        public void ProtectionStatusNotificationEvent(CalraNia.Sdk.Recorders.Recorder sender, IProtectionStatusNotificationEventArgs eventArgs)
        {
            if (m_ProtectionStatusNotificationEventDelegate != null)
                m_ProtectionStatusNotificationEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Forwards property change notifications to the stored handler, or does nothing when none
        /// is set.
        /// </summary>
        public void PropertyChangedNotificationEvent(CalraNia.Sdk.Recorders.Recorder sender, IPropertyChangedNotificationEventArgs eventArgs)
        {
            if (m_PropertyChangedNotificationEventDelegate != null)
                m_PropertyChangedNotificationEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the event provider, creates sinks. Each
        /// sink starts with a zero cookie and no handlers until the provider fills them in after
        /// Advise.
        /// </summary>
        internal NotificationEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ConnectionStatusChangedEventDelegate = null;

            m_RecorderStatusNotificationEventDelegate = null;

            m_StorageStatusNotificationEventDelegate = null;

            m_CameraNotificationEventDelegate = null;

            m_ProtectionStatusNotificationEventDelegate = null;

            m_PropertyChangedNotificationEventDelegate = null;
        }
    }

    internal sealed partial class NotificationEvents_EventProvider : NotificationEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak, so the provider does not keep the COM container alive. Init reads Target only when
        /// the first handler is added.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Holds the active sinks in the order they were added. It is null before the first add and
        /// again after the last remove, and Init recreates it.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the notification interface. Null means no subscription is active,
        /// and the add methods test this to decide whether to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Requests the connection point from the container and starts an empty sink list. Only add
        /// methods call it, while they hold the provider lock.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // Fixed 16-byte interface ID passed to FindConnectionPoint to choose the outgoing
            // interface this provider subscribes to.
            System.Guid tmpIID = new System.Guid(new byte[] { 0x69, 0xD1, 0xED, 0x6, 0xD9, 0x6D, 0xA, 0x4F, 0xB8, 0x69, 0x23, 0x5C, 0x3E, 0xE2, 0xC7, 0x19 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            // Stored only after FindConnectionPoint returns. If that call throws,
            // m_ConnectionPoint stays null and the next add tries Init again.
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscribes one handler. It creates a dedicated sink, advises it on the connection point
        /// and records it so the matching remove can find it again. Adding the same delegate twice
        /// creates two sinks and two COM subscriptions, so the handler then runs twice per event.
        /// </summary>
        public void add_ConnectionStatusChangedEvent(NotificationEvents_ConnectionStatusChangedEventEventHandler eventDelegate)
        {
            // Locks the provider itself, so every add and remove for all six events is serialized
            // against the shared connection point and list.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Lazy setup: the first subscription, or the first after all handlers were
                // removed, finds the connection point again.
                if (m_ConnectionPoint == null)
                    Init();

                NotificationEvents_SinkHelper tmpSinkHelper = new NotificationEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise comes before the delegate is stored and the sink is added to the list. If
                // Advise throws, nothing is recorded and the finally block still releases the
                // lock.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only this event's field is set, so the COM source may call every method on the
                // sink while only connection status changes reach the handler.
                tmpSinkHelper.m_ConnectionStatusChangedEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one handler. It scans the sinks in insertion order for the first one whose
        /// connection status delegate equals the argument, removes it from the list and unadvises
        /// it. For example, with three sinks and a match at index 1, that sink goes and the two
        /// others stay advised. A delegate that was never added, or a provider with no sinks,
        /// leaves everything unchanged. When the same delegate was added twice, each call removes
        /// only one subscription.
        /// </summary>
        public void remove_ConnectionStatusChangedEvent(NotificationEvents_ConnectionStatusChangedEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no handlers remain, because none were added or the last was
                // removed, so there is nothing to unadvise.
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            NotificationEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.NotificationEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            // Delegate Equals compares target and method. Sinks created for other
                            // events have a null field here and are skipped.
                            if ((tmpSinkHelper.m_ConnectionStatusChangedEventDelegate != null) && tmpSinkHelper.m_ConnectionStatusChangedEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                // Ends the COM subscription for this sink using the cookie saved
                                // at Advise time.
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // tmpCount was read before RemoveAt, so a value of 1 means the
                                // list is now empty. The connection point is released and both
                                // fields are nulled, which makes the next add call Init.
                                if (tmpCount <= 1)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Stops after the first match. This also avoids reading the list
                                // past its new, shorter end.
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a recorder status handler through its own new sink, in the same steps as
        /// add_ConnectionStatusChangedEvent.
        /// </summary>
        public void add_RecorderStatusNotificationEvent(NotificationEvents_RecorderStatusNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Init is shared by all six events, so a handler for any event may already have
                // set up the connection point.
                if (m_ConnectionPoint == null)
                    Init();

                NotificationEvents_SinkHelper tmpSinkHelper = new NotificationEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_RecorderStatusNotificationEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose recorder status delegate equals the argument. Sinks for
        /// other events count toward tmpCount, so the connection point is kept while any of them
        /// remain.
        /// </summary>
        public void remove_RecorderStatusNotificationEvent(NotificationEvents_RecorderStatusNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            NotificationEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.NotificationEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_RecorderStatusNotificationEventDelegate != null) && tmpSinkHelper.m_RecorderStatusNotificationEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // Only when the removed sink was the last one, whichever event it
                                // served, is the connection point released.
                                if (tmpCount <= 1)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a storage status handler. A second subscription to the same delegate gets a
        /// separate sink and cookie.
        /// </summary>
        public void add_StorageStatusNotificationEvent(NotificationEvents_StorageStatusNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();

                NotificationEvents_SinkHelper tmpSinkHelper = new NotificationEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Setting only this field keeps the sink from forwarding any of the other five
                // notifications.
                tmpSinkHelper.m_StorageStatusNotificationEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one storage status subscription. A delegate that is not found leaves the list
        /// and the connection point unchanged.
        /// </summary>
        public void remove_StorageStatusNotificationEvent(NotificationEvents_StorageStatusNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            NotificationEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.NotificationEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_StorageStatusNotificationEventDelegate != null) && tmpSinkHelper.m_StorageStatusNotificationEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                // The sink has already been taken off the list, so if Unadvise
                                // throws, the list no longer refers to it.
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a camera notification handler through its own new sink.
        /// </summary>
        public void add_CameraNotificationEvent(NotificationEvents_CameraNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();

                NotificationEvents_SinkHelper tmpSinkHelper = new NotificationEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // The sink is advised before this delegate is set, so a callback arriving in
                // between finds a null field and is ignored.
                tmpSinkHelper.m_CameraNotificationEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose camera delegate equals the argument. With two sinks, one
        /// per event, removing either leaves tmpCount at 2, so the connection point stays.
        /// </summary>
        public void remove_CameraNotificationEvent(NotificationEvents_CameraNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            NotificationEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.NotificationEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_CameraNotificationEventDelegate != null) && tmpSinkHelper.m_CameraNotificationEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                // Releases only the COM subscription for this sink; other sinks
                                // keep their own cookies.
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a protection status handler in the same way as the other add methods, under
        /// the provider lock.
        /// </summary>
        public void add_ProtectionStatusNotificationEvent(NotificationEvents_ProtectionStatusNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();

                NotificationEvents_SinkHelper tmpSinkHelper = new NotificationEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ProtectionStatusNotificationEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one protection status subscription. It has no effect if the list is null or
        /// holds no matching delegate.
        /// </summary>
        public void remove_ProtectionStatusNotificationEvent(NotificationEvents_ProtectionStatusNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            NotificationEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.NotificationEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_ProtectionStatusNotificationEventDelegate != null) && tmpSinkHelper.m_ProtectionStatusNotificationEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    // Releasing here, and nowhere else in this class, drops the
                                    // provider's reference to the connection point.
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a property change handler through its own new sink.
        /// </summary>
        public void add_PropertyChangedNotificationEvent(NotificationEvents_PropertyChangedNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();

                NotificationEvents_SinkHelper tmpSinkHelper = new NotificationEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_PropertyChangedNotificationEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose property change delegate equals the argument.
        /// </summary>
        public void remove_PropertyChangedNotificationEvent(NotificationEvents_PropertyChangedNotificationEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            NotificationEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.NotificationEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_PropertyChangedNotificationEventDelegate != null) && tmpSinkHelper.m_PropertyChangedNotificationEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Exiting the loop right after RemoveAt matters, because tmpCount
                                // still holds the old count.
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The cast makes an object that is not a connection-point container fail here with
        /// InvalidCastException rather than at the first subscription.
        /// </summary>
        public NotificationEvents_EventProvider(object connectionPointContainer)         {
            m_wkConnectionPointContainer = new System.WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer);
        }

        /// <summary>
        /// Runs the finalization logic now, then suppresses the finalizer so the garbage collector
        /// does not run it a second time.
        /// </summary>
        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// Receives clip retrieval callbacks and forwards them to managed handlers. As with the
    /// notification sink, one instance serves one handler, and the provider sets exactly one of its
    /// three delegates.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class ClipRetrieveEvents_SinkHelper : ClipRetrieveEvents
    {
        /// <summary>
        /// Progress handler; set only by add_ClipRetrieveProgressEvent.
        /// </summary>
        public ClipRetrieveEvents_ClipRetrieveProgressEventEventHandler m_ClipRetrieveProgressEventDelegate;
        /// <summary>
        /// Error handler; set only by add_ClipRetrieveErrorEvent.
        /// </summary>
        public ClipRetrieveEvents_ClipRetrieveErrorEventEventHandler m_ClipRetrieveErrorEventDelegate;
        /// <summary>
        /// Completion handler; set only by add_ClipRetrieveCompleteEvent.
        /// </summary>
        public ClipRetrieveEvents_ClipRetrieveCompleteEventEventHandler m_ClipRetrieveCompleteEventDelegate;
        /// <summary>
        /// Advise cookie for this sink, passed to Unadvise when its handler is removed.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards progress callbacks, or does nothing when this sink serves error or completion.
        /// </summary>
        public void ClipRetrieveProgressEvent(CalraNia.Sdk.Recorders.Recorder sender, IClipRetrieveProgressEventArgs eventArgs)
        {
            if (m_ClipRetrieveProgressEventDelegate != null)
                m_ClipRetrieveProgressEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Forwards error callbacks, or does nothing when no error handler is set.
        /// </summary>
        public void ClipRetrieveErrorEvent(CalraNia.Sdk.Recorders.Recorder sender, IClipRetrieveErrorEventArgs eventArgs)
        {
            if (m_ClipRetrieveErrorEventDelegate != null)
                m_ClipRetrieveErrorEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Forwards completion callbacks, or does nothing when no completion handler is set.
        /// </summary>
        public void ClipRetrieveCompleteEvent(CalraNia.Sdk.Recorders.Recorder sender, IClipRetrieveCompleteEventArgs eventArgs)
        {
            if (m_ClipRetrieveCompleteEventDelegate != null)
                m_ClipRetrieveCompleteEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Creates a sink with a zero cookie and no handlers; the provider fills them in after
        /// Advise.
        /// </summary>
        internal ClipRetrieveEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ClipRetrieveProgressEventDelegate = null;

            m_ClipRetrieveErrorEventDelegate = null;

            m_ClipRetrieveCompleteEventDelegate = null;
        }
    }

    internal sealed partial class ClipRetrieveEvents_EventProvider : ClipRetrieveEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak reference to the container for clip retrieval events, read only when Init runs.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Sinks for all three clip events together. It is null when none are subscribed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the clip retrieval interface. Null means the next add must call
        /// Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the clip retrieval connection point and starts an empty sink list. It is called
        /// only from add methods, under the lock.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // Fixed 16-byte interface ID selecting the clip retrieval outgoing interface.
            System.Guid tmpIID = new System.Guid(new byte[] { 0x59, 0x8C, 0x7D, 0x77, 0x4C, 0x60, 0x9D, 0x40, 0xB4, 0xA6, 0xC3, 0x1A, 0x89, 0xCD, 0xC3, 0xF3 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscribes a progress handler. It looks up the connection point if needed, then advises
        /// a new sink and records it with its cookie.
        /// </summary>
        public void add_ClipRetrieveProgressEvent(ClipRetrieveEvents_ClipRetrieveProgressEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();

                ClipRetrieveEvents_SinkHelper tmpSinkHelper = new ClipRetrieveEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the progress field is set, so error and completion callbacks to this sink
                // are ignored.
                tmpSinkHelper.m_ClipRetrieveProgressEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose progress delegate equals the argument, and releases the
        /// connection point if that sink was the last of any clip event.
        /// </summary>
        public void remove_ClipRetrieveProgressEvent(ClipRetrieveEvents_ClipRetrieveProgressEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            ClipRetrieveEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.ClipRetrieveEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_ClipRetrieveProgressEventDelegate != null) && tmpSinkHelper.m_ClipRetrieveProgressEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    // Reached only when the list has just become empty; the next
                                    // add of any clip handler finds the connection point again.
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an error handler through its own new sink. Adding it twice gives two
        /// subscriptions.
        /// </summary>
        public void add_ClipRetrieveErrorEvent(ClipRetrieveEvents_ClipRetrieveErrorEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();

                ClipRetrieveEvents_SinkHelper tmpSinkHelper = new ClipRetrieveEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ClipRetrieveErrorEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one error subscription. Sinks for progress or completion are skipped because
        /// their error field is null.
        /// </summary>
        public void remove_ClipRetrieveErrorEvent(ClipRetrieveEvents_ClipRetrieveErrorEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            ClipRetrieveEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.ClipRetrieveEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_ClipRetrieveErrorEventDelegate != null) && tmpSinkHelper.m_ClipRetrieveErrorEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a completion handler through its own new sink.
        /// </summary>
        public void add_ClipRetrieveCompleteEvent(ClipRetrieveEvents_ClipRetrieveCompleteEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();

                ClipRetrieveEvents_SinkHelper tmpSinkHelper = new ClipRetrieveEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ClipRetrieveCompleteEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose completion delegate equals the argument.
        /// </summary>
        public void remove_ClipRetrieveCompleteEvent(ClipRetrieveEvents_ClipRetrieveCompleteEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            ClipRetrieveEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.ClipRetrieveEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_ClipRetrieveCompleteEventDelegate != null) && tmpSinkHelper.m_ClipRetrieveCompleteEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // tmpCount is the count before removal, so 1 means this was the
                                // only clip sink left.
                                if (tmpCount <= 1)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Casting here makes a non-container argument fail at construction.
        /// </summary>
        public ClipRetrieveEvents_EventProvider(object connectionPointContainer)         {
            m_wkConnectionPointContainer = new System.WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer);
        }

        /// <summary>
        /// Runs the finalization logic now and then prevents a second run by the garbage collector.
        /// </summary>
        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// Receives pan-tilt-zoom session callbacks and forwards them to the one handler this sink was
    /// created for.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class PtzEvents_SinkHelper : PtzEvents
    {
        /// <summary>
        /// Session handler; set only by add_PtzSessionEvent after Advise succeeds.
        /// </summary>
        public PtzEvents_PtzSessionEventEventHandler m_PtzSessionEventDelegate;
        /// <summary>
        /// Advise cookie identifying this sink's subscription for Unadvise.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards the session callback unchanged, or does nothing while the delegate is still
        /// null.
        /// </summary>
        public void PtzSessionEvent(CalraNia.Sdk.Recorders.Recorder sender, IPtzSessionEventArgs eventArgs)
        {
            if (m_PtzSessionEventDelegate != null)
                m_PtzSessionEventDelegate(sender, eventArgs);
        }

        /// <summary>
        /// Starts with a zero cookie and no handler until the provider fills them in.
        /// </summary>
        internal PtzEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_PtzSessionEventDelegate = null;
        }
    }

    internal sealed partial class PtzEvents_EventProvider : PtzEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak reference to the container supplying session events.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Session sinks in the order they were added. It is null before the first add and after
        /// the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Session connection point. Null means the next add must call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the session connection point and starts an empty sink list, under the caller's
        /// lock.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // Fixed 16-byte interface ID selecting the session event interface.
            System.Guid tmpIID = new System.Guid(new byte[] { 0x84, 0xE6, 0x6D, 0x51, 0xA, 0x65, 0x58, 0x4D, 0x8C, 0x57, 0x6A, 0xD8, 0x64, 0x7, 0xF0, 0x93 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscribes a session handler. Because this provider has only one event, every sink in
        /// its list carries a session delegate.
        /// </summary>
        public void add_PtzSessionEvent(PtzEvents_PtzSessionEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();

                PtzEvents_SinkHelper tmpSinkHelper = new PtzEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_PtzSessionEventDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose session delegate equals the argument. Since every sink here
        /// serves the same event, removing a handler added twice takes two calls.
        /// </summary>
        public void remove_PtzSessionEvent(PtzEvents_PtzSessionEventEventHandler eventDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    int tmpIndex = 0;
                    if (0 < tmpCount)
                    {
                        do
                        {
                            PtzEvents_SinkHelper tmpSinkHelper = (CalraNia.Sdk.PtzEvents_SinkHelper)m_aEventSinkHelpers[tmpIndex];
                            if ((tmpSinkHelper.m_PtzSessionEventDelegate != null) && tmpSinkHelper.m_PtzSessionEventDelegate.Equals(eventDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // When the only remaining sink is removed, the connection point is
                                // released and both fields are nulled.
                                if (tmpCount <= 1)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex++;
                        } while (tmpIndex < tmpCount);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Casts the argument to the container interface at construction and holds it weakly.
        /// </summary>
        public PtzEvents_EventProvider(object connectionPointContainer)         {
            m_wkConnectionPointContainer = new System.WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer);
        }

        /// <summary>
        /// Runs the finalization logic now and then suppresses the finalizer.
        /// </summary>
        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    /// Alert states for a camera. Every nonzero member is a distinct power of two, so several
    /// alerts can be combined with bitwise OR; motion plus video loss, for example, is 2 | 8 = 10.
    /// Test a combined value with AND, as in (status &amp; CameraAlertStatus_Motion) != 0, and
    /// check Normal with equality, because ANDing with zero always gives zero.
    /// </summary>
    [Guid("0F85024D-F39E-4325-800C-DD1079350057")]
    public enum CameraAlertStatus
    {
        /// <summary>
        /// Zero, meaning no alert bit is set.
        /// </summary>
        CameraAlertStatus_Normal = 0,
        /// <summary>
        /// No member uses the value 1; the nonzero members start at 2.
        /// </summary>
        CameraAlertStatus_Motion = 2,
        CameraAlertStatus_Filter = 4,
        CameraAlertStatus_VideoLoss = 8,
        CameraAlertStatus_Analytics = 16,
        CameraAlertStatus_DryContact = 32,
        CameraAlertStatus_UserAlarm = 64,
        CameraAlertStatus_PerimeterProtection = 128,
        CameraAlertStatus_LightChange = 256,
        CameraAlertStatus_MotionException = 512,
        CameraAlertStatus_TextException = 1024,
        CameraAlertStatus_ExternalAlarm = 2048,
        /// <summary>
        /// The highest bit used here, 4096, so the members combined give 8190.
        /// </summary>
        CameraAlertStatus_Museum = 4096
    }
}
