/*
 * Checks the SOAP traffic that ConnectorWS produces, using a SoapCapture listener that only ever
 * answers with faults. Every call therefore throws after its request has been recorded, and the
 * tests inspect what was sent: URL, SOAPAction header and body. Each test points the shared client
 * at the listener's random port. Dispose resets the singleton's session and expiry handler so
 * later tests start clean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// ConnectorWS and its SOAP client, sending to an HttpListener on 127.0.0.1 that records the request.
    /// </summary>
    public class ConnectorWSTests : IDisposable
    {
        /// <summary>
        /// The SOAP 1.1 envelope namespace, needed to find Body in the recorded request.
        /// </summary>
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public void Dispose()
        {
            ConnectorWS.Instance.SessionExpiredDelegate = null;
            ConnectorWS.Instance.SessionId = null;
        }

        /// <summary>
        /// The operation element is the only child of Body; Single throws if there are none or
        /// several.
        /// </summary>
        private static XElement BodyElement(SoapCapture.Request r)
        {
            return XDocument.Parse(r.Body).Root.Element(Soap + "Body").Elements().Single();
        }

        /// <summary>
        /// Matches on local name only, so the proxy's element namespace does not matter; an absent
        /// child gives null.
        /// </summary>
        private static string Child(XElement e, string localName)
        {
            XElement c = e.Elements().FirstOrDefault(x => x.Name.LocalName == localName);
            return c == null ? null : c.Value;
        }

        [Fact]
        public void RequestGoesOutAsSoapBodyWithTheUrlTaggedBySessionAndAction()
        {
            // Every request gets a 500 fault, so the call fails once its request is recorded.
            using (var server = new SoapCapture(i => new KeyValuePair<int, string>(500, SoapCapture.Fault(null))))
            {
                string url = server.BaseUrl + "SynchronizationService-v1_0/";
                ConnectorWS.ConnectorService.Url = url;
                ConnectorWS.Instance.SessionId = "sess-1";

                // ThrowsAny, because only the fact of failure matters here, not the client's
                // exception type.
                Assert.ThrowsAny<Exception>(() => ConnectorWS.Instance.GetConfiguration(ServiceType.dirSync));

                SoapCapture.Request r = server.Requests.Single();
                Assert.StartsWith("/SynchronizationService-v1_0/?", r.RawUrl);
                Assert.EndsWith("sid=sess-1&act=getConfiguration", r.RawUrl);
                Assert.NotNull(r.SoapAction);
                XElement request = BodyElement(r);
                Assert.Equal("sess-1", Child(request, "sessionID"));
                Assert.Equal("dirSync", Child(request, "serviceType"));
                // the tags are for one call only
                Assert.Equal(url, ConnectorWS.ConnectorService.Url);
            }
        }

        /// <summary>
        /// Only the text in code tells these two fault details apart; the element names and
        /// namespace are arbitrary.
        /// </summary>
        private const string ExpiredDetail =
            "<f:SessionExpiredFault xmlns:f=\"urn:test\"><code>sessionExpired</code><message>expired</message></f:SessionExpiredFault>";
        private const string DeniedDetail =
            "<f:PermissionDeniedFault xmlns:f=\"urn:test\"><code>permissionDenied</code><message>denied</message></f:PermissionDeniedFault>";

        /// <summary>
        /// A call failing with an expired session (fault code sessionExpired or HTTP 401) is sent once
        /// more, under the session the SessionExpired handler set up; any other fault is not, and
        /// does not call the handler.
        /// </summary>
        [Theory]
        [InlineData(500, ExpiredDetail, true)]
        [InlineData(401, null, true)]
        [InlineData(500, DeniedDetail, false)]
        public void ExpiredSessionIsRenewedAndTheCallRetried(int status, string detail, bool retried)
        {
            // The first request gets the case's status and body. Any retry gets a plain fault, so
            // a retried call fails again instead of looping.
            using (var server = new SoapCapture(i => i == 0
                ? new KeyValuePair<int, string>(status, SoapCapture.Fault(detail))
                : new KeyValuePair<int, string>(500, SoapCapture.Fault(null))))
            {
                ConnectorWS.ConnectorService.Url = server.BaseUrl + "SynchronizationService-v1_0/";
                ConnectorWS.Instance.SessionId = "sess-old";
                // The handler swaps in a new session and returns true; the retry is expected to
                // carry it.
                ConnectorWS.Instance.SessionExpiredDelegate = () =>
                {
                    ConnectorWS.Instance.SessionId = "sess-new";
                    return true;
                };

                Assert.ThrowsAny<Exception>(() => ConnectorWS.Instance.GetConfiguration(ServiceType.dirSync));

                // For example, the 401 case expects two requests, the first with sess-old and the
                // second with sess-new.
                Assert.Equal(retried ? 2 : 1, server.Requests.Count);
                // Any other fault leaves the live session alone.
                Assert.Equal(retried ? "sess-new" : "sess-old", ConnectorWS.Instance.SessionId);
                Assert.Equal("sess-old", Child(BodyElement(server.Requests[0]), "sessionID"));
                if (retried)
                {
                    Assert.Equal("sess-new", Child(BodyElement(server.Requests[1]), "sessionID"));
                }
            }
        }
    }
}
