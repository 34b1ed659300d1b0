/*
 * Checks the COM event plumbing around the handwriting control without the control itself. A fake
 * connection-point container records each sink that the generated event provider advises, keyed by
 * cookie, so the test can fire events through those sinks and watch handlers come and go. A second
 * test checks that AxHandwrite rejects calls made before EndInit has created its control.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using RalroRia;
using Xunit;

namespace Tests
{
    public class InteropTests
    {
        /// <summary>
        /// Plays the control's side of the connection: the provider looks up the point, then
        /// advises and unadvises sinks on it.
        /// </summary>
        private class Control : IConnectionPointContainer, IConnectionPoint
        {
            public readonly Dictionary<int, __Handwrite> Sinks = new Dictionary<int, __Handwrite>();
            private int lastCookie;

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                Assert.Equal(typeof(__Handwrite).GUID, riid);
                ppCP = this;
            }

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                pdwCookie = ++lastCookie;
                Sinks.Add(pdwCookie, (__Handwrite)pUnkSink);
            }

            public void Unadvise(int dwCookie)
            {
                // Fails the test when the provider unadvises a cookie that is not live.
                Assert.True(Sinks.Remove(dwCookie));
            }

            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
            public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
        }

        [Fact]
        public void EventProviderAdvisesASinkPerHandlerAndUnadvisesOnRemoveAndDispose()
        {
            Control control = new Control();
            __Handwrite_EventProvider provider = new __Handwrite_EventProvider(control);
            __Handwrite_Event events = provider;
            List<string> heard = new List<string>();
            __Handwrite_OnRecognizerEventHandler recognized = list => heard.Add("recognized " + list);
            events.OnRecognizer += recognized;
            events.OnAssociate += list => heard.Add("associated " + list);
            // Each added handler advises its own sink, so the two handlers get cookies 1 and 2.
            Assert.Equal(2, control.Sinks.Count);

            foreach (__Handwrite sink in control.Sinks.Values)
            {
                sink.OnRecognizer("十");
                sink.OnAssociate("一");
            }
            Assert.Equal(new[] { "recognized 十", "associated 一" }, heard);

            events.OnRecognizer -= recognized;
            // Removing the OnRecognizer handler unadvises cookie 1 and leaves 2; Dispose then
            // unadvises the rest.
            Assert.Equal(new[] { 2 }, control.Sinks.Keys);
            provider.Dispose();
            Assert.Empty(control.Sinks);
        }

        [Fact]
        public void AxHandwriteBeforeItsControlExistsThrowsInvalidActiveXState()
        {
            // The exception type is nested in AxHost, so it is reached through AxHandwrite's base
            // type.
            Type invalidState = typeof(AxRalroRia.AxHandwrite).BaseType.GetNestedType("InvalidActiveXStateException");
            // Without BeginInit and EndInit no control exists, so the first call into it throws.
            Assert.Throws(invalidState, () => new AxRalroRia.AxHandwrite().ClearInk());
        }
    }
}
