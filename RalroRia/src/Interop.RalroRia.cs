/*
 * Gives .NET code a binding to a COM handwriting control, so it can create the control, set its
 * pen and recognition options, and receive recognition text as events. Calls made on
 * HandwriteClass or through Handwrite reach the registered COM object named by the GUIDs, with
 * each member matched by its DispId. Results travel the other way: the control calls the
 * __Handwrite source interface, and a __Handwrite_SinkHelper passes each call on to the delegate
 * it holds. The four properties can only be set, so settings cannot be read back here.
 */
namespace RalroRia {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using Microsoft.Win32;

    
    /// <summary>
    /// Creatable class for the control; every member is extern, so the runtime's COM interop does
    /// the work. ComSourceInterfaces names __Handwrite as the interface the control raises events
    /// on.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("RalroRia.__Handwrite\0\0")]
    [Guid("81593EF9-F804-40E9-B750-3027E752DBCB")]
    [ComImport()]
    public class HandwriteClass : _Handwrite, Handwrite, __Handwrite_Event {
        /// <summary>
        /// Set-only, like the other three properties: reading it does not compile, so callers must
        /// keep their own copy of any value they need again.
        /// </summary>
        [DispId(1745027088)]
        public virtual extern uint PenColor { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] [param: In] set; }
        
        [DispId(1745027087)]
        public virtual extern short PenWidth { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] [param: In] set; }
        
        [DispId(1745027086)]
        public virtual extern bool MutilWord { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [param: In] set; }
        
        [DispId(1745027085)]
        public virtual extern bool Associate { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] [param: In] set; }
        
        /// <summary>
        /// Adding or removing a handler goes through the event interface's provider rather than a
        /// field on this class.
        /// </summary>
        public virtual extern event __Handwrite_OnRecognizerEventHandler OnRecognizer;
        
        public virtual extern event __Handwrite_OnAssociateEventHandler OnAssociate;
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809361)]
        public virtual extern void SetSN([In, MarshalAs(UnmanagedType.BStr)] string sn);
        
        /// <summary>
        /// The window handle is passed as a 32-bit int, so an IntPtr handle must be converted
        /// before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809362)]
        public virtual extern void InitHandWrite([In] int nhwnd);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809363)]
        public virtual extern void SetRecognizerCount([In] short nCount);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        public virtual extern void GetAssociate([In, MarshalAs(UnmanagedType.BStr)] string word);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        public virtual extern void ClearInk();
    }
    
    /// <summary>
    /// Dual interface whose DispIds match HandwriteClass one for one; changing an id on one side
    /// alone would break late-bound calls.
    /// </summary>
    [
        TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable),
        Guid("049DF55E-5906-4C6A-99B1-E50433BB4015")
    ]
    [ComImport()]
    public interface _Handwrite {
        [DispId(1745027088)]
        uint PenColor { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] [param: In] set; }
        
        [DispId(1745027087)]
        short PenWidth { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] [param: In] set; }
        
        [DispId(1745027086)]
        bool MutilWord { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [param: In] set; }
        
        [DispId(1745027085)]
        bool Associate { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] [param: In] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809361)]
        void SetSN([In, MarshalAs(UnmanagedType.BStr)] string sn);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809362)]
        void InitHandWrite([In] int nhwnd);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809363)]
        void SetRecognizerCount([In] short nCount);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        void GetAssociate([In, MarshalAs(UnmanagedType.BStr)] string word);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        void ClearInk();
    }

    /// <summary>
    /// CoClass lets "new Handwrite()" create a HandwriteClass. Sharing the GUID of _Handwrite makes
    /// the two names one COM interface.
    /// </summary>
    [CoClass(typeof(HandwriteClass))]
    [Guid("049DF55E-5906-4C6A-99B1-E50433BB4015")]
    [ComImport()]
    public interface Handwrite : _Handwrite, __Handwrite_Event {
    }
    
    /// <summary>
    /// The BSTR argument arrives as a managed string; both event delegates have this same shape.
    /// </summary>
    [ComVisible(false)]
    public delegate void __Handwrite_OnRecognizerEventHandler([In, MarshalAs(UnmanagedType.BStr)] string StringList);
    
    [ComVisible(false)]
    public delegate void __Handwrite_OnAssociateEventHandler([In, MarshalAs(UnmanagedType.BStr)] string StringList);
    
    /// <summary>
    /// IDispatch-only source interface: the control invokes these by DispId 1 and 2, not by vtable
    /// slot.
    /// </summary>
    [
        InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
        TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable),
        Guid("FBF2A984-C0C4-41FD-80BA-D6335D63926B")
    ]
    [ComImport()]
    public interface __Handwrite {
        /// <summary>
        /// PreserveSig stops the runtime from turning an HRESULT into an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnRecognizer([In, MarshalAs(UnmanagedType.BStr)] string StringList);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void OnAssociate([In, MarshalAs(UnmanagedType.BStr)] string StringList);
    }
    
    /// <summary>
    /// The runtime routes add and remove on these events to the provider type given in
    /// ComEventInterface.
    /// </summary>
    [ComEventInterface(typeof(__Handwrite), typeof(__Handwrite_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface __Handwrite_Event {
        event __Handwrite_OnRecognizerEventHandler OnRecognizer;
        
        event __Handwrite_OnAssociateEventHandler OnAssociate;
    }
    
    /// <summary>
    /// Receiving object for the control's event calls; it only stores delegates and passes calls on
    /// to them.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class __Handwrite_SinkHelper : __Handwrite {
                
        public __Handwrite_OnRecognizerEventHandler m_OnRecognizerDelegate;
        
        public __Handwrite_OnAssociateEventHandler m_OnAssociateDelegate;
                
        /// <summary>
        /// Starts at zero; nothing in this class assigns any other value.
        /// </summary>
        public int m_dwCookie;
        
        public void OnRecognizer(string a)  {
            // With no delegate stored, the event is dropped silently rather than throwing.
            if (m_OnRecognizerDelegate != null) {
                m_OnRecognizerDelegate(a);
            }
        }
        
        /// <summary>
        /// Same forwarding as OnRecognizer, for the association result.
        /// </summary>
        public void OnAssociate(string a)  {
            if (m_OnAssociateDelegate != null) {
                m_OnAssociateDelegate(a);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create sinks; every one starts with no
        /// delegates and a zero cookie.
        /// </summary>
        internal __Handwrite_SinkHelper()  {
            m_dwCookie = 0;
            m_OnRecognizerDelegate = null;
            m_OnAssociateDelegate = null;
        }
    }
}
