/*
 * An HTTP listener on the loopback address that stands in for the SOAP service. A background
 * thread takes each request, records its URL, SOAPAction header and body, and answers with the
 * status and body that the test's respond function gives for that request's index. Dispose closes
 * the listener, which ends the thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Common.Tests
{
    /// <summary>
    /// Test helper: an HttpListener on 127.0.0.1 that records each request the SOAP client sends and
    /// answers it with the status and body the test gives for that request's index.
    /// </summary>
    internal sealed class SoapCapture : IDisposable
    {
        internal sealed class Request
        {
            public string RawUrl;
            public string SoapAction;
            public string Body;
        }

        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Called with the zero-based index of each request: 0 for the first, 1 for a retry.
        /// </summary>
        private readonly Func<int, KeyValuePair<int, string>> respond;
        private readonly Thread thread;

        public readonly List<Request> Requests = new List<Request>();
        public readonly string BaseUrl;

        public SoapCapture(Func<int, KeyValuePair<int, string>> respond)
        {
            this.respond = respond;
            // Binding port 0 makes the OS pick a free port. The probe is stopped so the
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            // A background thread, so a blocked GetContext does not keep the test process alive.
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Builds a SOAP 1.1 Server fault; a null detail leaves the detail element out.
        /// </summary>
        public static string Fault(string detail)
        {
            return "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
                   "<faultcode>soap:Server</faultcode><faultstring>fault</faultstring>" +
                   (detail == null ? "" : "<detail>" + detail + "</detail>") +
                   "</soap:Fault></soap:Body></soap:Envelope>";
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // Blocks until a request arrives; it throws once the listener is closed, which
                    // ends the loop.
                    HttpListenerContext ctx = listener.GetContext();
                    var r = new Request { RawUrl = ctx.Request.RawUrl, SoapAction = ctx.Request.Headers["SOAPAction"] };
                    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    {
                        r.Body = reader.ReadToEnd();
                    }
                    int index;
                    // The list is shared with the test thread, so adding a request and reading its
                    // index happen under one lock.
                    lock (Requests)
                    {
                        Requests.Add(r);
                        index = Requests.Count - 1;
                    }
                    KeyValuePair<int, string> answer = respond(index);
                    byte[] bytes = Encoding.UTF8.GetBytes(answer.Value);
                    ctx.Response.StatusCode = answer.Key;
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing the response sends it and releases the client waiting on it.
                    ctx.Response.Close();
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        public void Dispose()
        {
            // Stops listening and makes the pending GetContext throw, so the serving thread exits.
            listener.Close();
        }
    }
}
