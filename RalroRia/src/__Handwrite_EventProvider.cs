/*
 * Connects COM connection-point events to .NET delegates for the OnAssociate and OnRecognizer
 * events. The constructor stores a connection point container, and the first added handler looks
 * up the connection point lazily. Each added handler gets its own __Handwrite_SinkHelper, advised
 * on that point and kept with its cookie in a shared list. Removing a handler unadvises its
 * helper, and removing the last one releases the connection point so a later add starts over.
 * Every add, remove and the finalizer run under a lock on the instance.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace RalroRia
{
    internal sealed class __Handwrite_EventProvider : __Handwrite_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per added handler; it is null before the first add and after the
        /// last remove, and it is set and cleared together with m_ConnectionPoint.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Explicit interface events that forward to the public add_ and remove_ methods, so both
        /// subscription paths share the same locking and bookkeeping.
        /// </summary>
        event __Handwrite_OnAssociateEventHandler __Handwrite_Event.OnAssociate
        {
            add { this.add_OnAssociate(value); }
            remove { this.remove_OnAssociate(value); }
        }

        event __Handwrite_OnRecognizerEventHandler __Handwrite_Event.OnRecognizer
        {
            add { this.add_OnRecognizer(value); }
            remove { this.remove_OnRecognizer(value); }
        }

        public void add_OnAssociate(__Handwrite_OnAssociateEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // A null connection point means no helper is registered, so Init runs here to find
                // the point and create a fresh list.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __Handwrite_SinkHelper helper = new __Handwrite_SinkHelper();
                // The returned cookie is stored on the helper, because Unadvise in the remove
                // methods and the finalizer needs it to disconnect that sink.
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnAssociateDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void add_OnRecognizer(__Handwrite_OnRecognizerEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __Handwrite_SinkHelper helper = new __Handwrite_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnRecognizerDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void Dispose()
        {
            // Invoking Finalize through reflection dispatches to this class's destructor, which
            // unadvises and releases. Suppressing finalization afterwards keeps the destructor
            // from running a second time.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }

        ~__Handwrite_EventProvider()
        {
            Monitor.Enter(this);
            try
            {
                // Exceptions from Unadvise or the release are swallowed so that teardown cannot
                // throw out of the finalizer.
                if (this.m_ConnectionPoint != null)
                {
                    foreach (__Handwrite_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        private void Init()
        {
            // Uses the GUID of the __Handwrite type as the interface id passed to
            // FindConnectionPoint.
            Guid riid = typeof(__Handwrite).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public __Handwrite_EventProvider(object container)
        {
            // The cast fails with InvalidCastException if the object does not implement
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) container;
        }

        public void remove_OnAssociate(__Handwrite_OnAssociateEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // A null list means nothing was ever added or everything was removed, so the call
                // does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while (index < count)
                    {
                        __Handwrite_SinkHelper helper = (__Handwrite_SinkHelper) this.m_aEventSinkHelpers[index];
                        // Only the first helper whose delegate equals the handler is removed. A
                        // handler added twice therefore needs two removes.
                        if ((helper.m_OnAssociateDelegate != null) && helper.m_OnAssociateDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count was read before RemoveAt. With two helpers, count is 2 and the
                            // point stays open. With one helper, count is 1, so the point is
                            // released and both fields are nulled, and the next add calls Init
                            // again.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index++;
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same lookup, unadvise and last-helper teardown as remove_OnAssociate, but it matches on
        /// the OnRecognizer delegate.
        /// </summary>
        public void remove_OnRecognizer(__Handwrite_OnRecognizerEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while (index < count)
                    {
                        __Handwrite_SinkHelper helper = (__Handwrite_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((helper.m_OnRecognizerDelegate != null) && helper.m_OnRecognizerDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index++;
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

}
