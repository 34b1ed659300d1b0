/*
 * Wraps a COM handwriting control in a Windows Forms AxHost so managed code can configure it, call
 * its methods and receive its two events. AxHost calls AttachInterfaces to fetch the control's
 * interface into ocx, and calls CreateSink to connect an event multicaster to the control's event
 * interface; DetachSink later drops that connection. Every property setter and method forwards to
 * ocx and throws InvalidActiveXStateException while ocx is null, so they work only after the
 * control has been created. Subscriptions are kept in private delegate fields and invoked through
 * the internal raise methods.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace AxRalroRia
{
    /// <summary>
    /// The same class id is passed to the base constructor, which AxHost uses to create the COM
    /// control.
    /// </summary>
    [ClsidAttribute("{81593ef9-f804-40e9-b750-3027e752dbcb}")]
    [DefaultEvent("OnRecognizer")]
    [DesignTimeVisibleAttribute(true)]
    public class AxHandwrite : AxHost
    {
        /// <summary>
        /// Stays null until AttachInterfaces obtains the interface; every forwarding member checks
        /// it first.
        /// </summary>
        private RalroRia._Handwrite ocx = null;
        private AxHandwriteEventMulticaster eventMulticaster;
        /// <summary>
        /// Holds the event connection made in CreateSink so that DetachSink can disconnect it.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        /// <summary>
        /// Backing delegates for the public events; the custom accessors combine handlers into
        /// them, and the raise methods invoke them.
        /// </summary>
        private event __Handwrite_OnRecognizerEventHandler OnRecognizerEvent;
        private event __Handwrite_OnAssociateEventHandler OnAssociateEvent;
        public AxHandwrite() : base("81593ef9-f804-40e9-b750-3027e752dbcb") { }

        /// <summary>
        /// The property is write-only and hidden from the designer and from serialization, so it
        /// can only be set in code at runtime.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ComAliasName("System.UInt32")]
        [DispId(1745027088)]
        public virtual Color PenColor
        {
            set
            {
                // The kind PropertySet tells the exception that a property assignment was
                // attempted.
                if (ocx == null) throw new AxHost.InvalidActiveXStateException("PenColor", AxHost.ActiveXInvokeKind.PropertySet);
                // The colour is converted to an OLE colour value, the unsigned type the control's
                // interface expects.
                ocx.PenColor = GetOleColorFromColor(value);
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(1745027087)]
        public virtual short PenWidth
        {
            set
            {
                if (ocx == null) throw new AxHost.InvalidActiveXStateException("PenWidth", AxHost.ActiveXInvokeKind.PropertySet);
                ocx.PenWidth = value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(1745027086)]
        public virtual bool MutilWord
        {
            set
            {
                if (ocx == null) throw new AxHost.InvalidActiveXStateException("MutilWord", AxHost.ActiveXInvokeKind.PropertySet);
                ocx.MutilWord = value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(1745027085)]
        public virtual bool Associate
        {
            set
            {
                if (ocx == null) throw new AxHost.InvalidActiveXStateException("Associate", AxHost.ActiveXInvokeKind.PropertySet);
                ocx.Associate = value;
            }
        }

        public event __Handwrite_OnRecognizerEventHandler OnRecognizer
        {
            // Synchronized locks the instance around the read-combine-write step, so two
            // concurrent subscriptions cannot overwrite each other's handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnRecognizerEvent = (__Handwrite_OnRecognizerEventHandler)Delegate.Combine(OnRecognizerEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnRecognizerEvent = (__Handwrite_OnRecognizerEventHandler)Delegate.Remove(OnRecognizerEvent, value);
            }
        }
        public event __Handwrite_OnAssociateEventHandler OnAssociate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnAssociateEvent = (__Handwrite_OnAssociateEventHandler)Delegate.Combine(OnAssociateEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnAssociateEvent = (__Handwrite_OnAssociateEventHandler)Delegate.Remove(OnAssociateEvent, value);
            }
        }
        public virtual void SetSN(string sn)
        {
            // MethodInvoke marks this as a method call in the exception, unlike the PropertySet
            // used by the setters above.
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetSN", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetSN(sn);
        }
        public virtual void InitHandWrite(int nhwnd)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("InitHandWrite", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.InitHandWrite(nhwnd);
        }
        public virtual void SetRecognizerCount(short nCount)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetRecognizerCount", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetRecognizerCount(nCount);
        }
        public virtual void GetAssociate(string word)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetAssociate", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.GetAssociate(word);
        }
        public virtual void ClearInk()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClearInk", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.ClearInk();
        }
        /// <summary>
        /// Any exception from creating the multicaster or connecting it is discarded. In that case
        /// cookie stays unset and no control events reach the subscribers.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxHandwriteEventMulticaster(this);
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(RalroRia.__Handwrite));
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Any exception from Disconnect is discarded, including the one raised when CreateSink
        /// never set cookie.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }
        protected override void AttachInterfaces()
        {
            try
            {
                // If GetOcx fails or the cast to _Handwrite fails, the exception is discarded. ocx
                // then stays null, so later calls throw InvalidActiveXStateException.
                ocx = (RalroRia._Handwrite)GetOcx();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Calls every subscribed handler in order; the null check makes raising with no
        /// subscribers a no-op.
        /// </summary>
        internal void RaiseOnOnRecognizer(object sender, __Handwrite_OnRecognizerEvent e)
        {
            if (OnRecognizerEvent != null) OnRecognizerEvent(sender, e);
        }
        internal void RaiseOnOnAssociate(object sender, __Handwrite_OnAssociateEvent e)
        {
            if (OnAssociateEvent != null) OnAssociateEvent(sender, e);
        }
    }
    /// <summary>
    /// Event payload carrying the single string field passed to its constructor.
    /// </summary>
    public class __Handwrite_OnRecognizerEvent
    {
        public string stringList;
        public __Handwrite_OnRecognizerEvent(string stringList) { this.stringList = stringList; }
    }
    public class __Handwrite_OnAssociateEvent
    {
        public string stringList;
        public __Handwrite_OnAssociateEvent(string stringList) { this.stringList = stringList; }
    }

    /// <summary>
    /// Both handler types take the sender plus the matching payload object.
    /// </summary>
    public delegate void __Handwrite_OnAssociateEventHandler(object sender, __Handwrite_OnAssociateEvent e);
    public delegate void __Handwrite_OnRecognizerEventHandler(object sender, __Handwrite_OnRecognizerEvent e);

}
