// Stand-in for the framework's AxHost, which has no COM on this system: it hosts only what
// AxHandwrite calls, and EndInit makes the control from the class in this assembly whose Guid is
// the CLSID, in place of the COM registry.
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;

namespace System.Windows.Forms
{
    public abstract class AxHost : Control, ISupportInitialize
    {
        private readonly Guid clsid;
        private object ocx;

        protected AxHost(string clsid)
        {
            this.clsid = new Guid(clsid);
        }

        public State OcxState { get; set; }

        public object GetOcx()
        {
            return ocx;
        }

        protected static uint GetOleColorFromColor(Color color)
        {
            return (uint)ColorTranslator.ToOle(color);
        }

        protected virtual void AttachInterfaces()
        {
        }

        protected virtual void CreateSink()
        {
        }

        protected virtual void DetachSink()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // The framework's EndInit would look the CLSID up in the COM registry; here, when no
            // class in this assembly carries that Guid, type is null and CreateInstance throws.
            Type type = Array.Find(typeof(AxHost).Assembly.GetTypes(), t => t.IsClass && t.GUID == clsid);
            ocx = Activator.CreateInstance(type);
            AttachInterfaces();
            CreateSink();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DetachSink();
            }
            base.Dispose(disposing);
        }

        [AttributeUsage(AttributeTargets.Class)]
        public sealed class ClsidAttribute : Attribute
        {
            /// <summary>
            /// The clsid argument is dropped here, whereas the framework's attribute keeps it in
            /// its Value property.
            /// </summary>
            public ClsidAttribute(string clsid)
            {
            }
        }

        public class State
        {
        }

        public enum ActiveXInvokeKind
        {
            MethodInvoke,
            PropertyGet,
            PropertySet
        }

        public class InvalidActiveXStateException : Exception
        {
            public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
                : base(kind + " of " + name + " before the control exists")
            {
            }
        }

        public class ConnectionPointCookie
        {
            private readonly IConnectionPoint connectionPoint;
            private readonly int cookie;

            public ConnectionPointCookie(object source, object sink, Type eventInterface)
            {
                Guid iid = eventInterface.GUID;
                ((IConnectionPointContainer)source).FindConnectionPoint(ref iid, out connectionPoint);
                connectionPoint.Advise(sink, out cookie);
            }

            public void Disconnect()
            {
                connectionPoint.Unadvise(cookie);
            }
        }
    }
}
