/*
 * Receives the handwriting control's outgoing events and forwards each to the owning AxHandwrite,
 * wrapping the string in an event object.
 */
namespace AxRalroRia
{
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using RalroRia;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///Wrapper class which delegates the control's outgoing events to its parent.</summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class AxHandwriteEventMulticaster : RalroRia.__Handwrite
    {
        
        /// <summary>
        /// Every forwarded event is raised on this parent, which is also passed as the sender.
        /// </summary>
        private AxHandwrite parent;
        
        public AxHandwriteEventMulticaster(AxHandwrite parent)
        {
            this.parent = parent;
        }
        
        public virtual void OnRecognizer(string stringList)
        {
            __Handwrite_OnRecognizerEvent e = new __Handwrite_OnRecognizerEvent(stringList);
            // Passing parent rather than this makes handlers see the wrapper control as the event
            // source.
            parent.RaiseOnOnRecognizer(parent, e);
        }
        
        public virtual void OnAssociate(string stringList)
        {
            __Handwrite_OnAssociateEvent e = new __Handwrite_OnAssociateEvent(stringList);
            parent.RaiseOnOnAssociate(parent, e);
        }
    }
}
