// Stand-in for the cloud sync service (not the real service). The programs of this product talk
// SOAP 1.1 to that service at the setting ConnectorServiceURI; it can't be had here, so this small
// server answers them on 127.0.0.1 with the project's own ConnectorWebServiceV1 types.
// This file: command line, the HttpListener, the SOAP envelope and faults, dispatch on the first
// element of the SOAP body (the query string every call carries is ignored), and the plain HTTP
// GETs (reachability of the base path, the SCIM "me" record, update package downloads).
// The operations themselves are in CloudService.cs, Exchange.cs and Tools.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Newtonsoft.Json;

namespace Calranex.GarvaZo.Identity.Stubs.CloudService
{
    static class Program
    {
        internal const string ServicePath = "/SynchronizationService-v1_0/";
        internal const string ScimMePath = "/scim/Me";
        internal const string PackagesPath = "/packages/";
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        internal const string CommonTypesNs = "http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0";

        // One SOAP operation of the client SynchronizationServicev1_0: its request element and the
        // serializers for request and response, built as the client builds them.
        private sealed class Operation
        {
            public string Name;
            public XmlSerializer Request;
            public XmlSerializer Response;
            public MethodInfo Handler;
        }

        private static readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();
        private static CloudService service;

        static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: CloudServiceStub.exe <port> <organization-id> <admin-user> <admin-secret> <package-folder>");
                return 2;
            }
            int port = int.Parse(args[0]);
            service = new CloudService(args[1], args[2], args[3], Path.GetFullPath(args[4]));
            LoadOperations();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Log("listening on http://127.0.0.1:{0}{1} for organization {2}", port, ServicePath, args[1]);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(o => Handle((HttpListenerContext)o), ctx);
            }
        }

        internal static void Log(string format, params object[] args)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + string.Format(format, args));
        }

        /// <summary>
        /// Every public method of the generated client marked [SoapDocumentMethod] is one operation.
        /// Those CloudService implements are dispatched on "{namespace}element" of their request.
        /// </summary>
        private static void LoadOperations()
        {
            XmlReflectionImporter importer = new XmlReflectionImporter();
            foreach (MethodInfo m in typeof(SynchronizationServicev1_0).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (m.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false).Length == 0)
                {
                    continue;
                }
                MethodInfo handler = typeof(CloudService).GetMethod(m.Name);
                if (handler == null)
                {
                    continue;
                }
                ParameterInfo p = m.GetParameters()[0];
                XmlElementAttribute element = (XmlElementAttribute)p.GetCustomAttributes(typeof(XmlElementAttribute), false)[0];
                string name = string.IsNullOrEmpty(element.ElementName) ? p.Name : element.ElementName;

                XmlReflectionMember request = new XmlReflectionMember
                {
                    MemberName = p.Name,
                    MemberType = p.ParameterType,
                    XmlAttributes = new XmlAttributes(p)
                };
                XmlReflectionMember response = new XmlReflectionMember
                {
                    MemberName = m.Name + "Result",
                    MemberType = m.ReturnType,
                    XmlAttributes = new XmlAttributes(m.ReturnTypeCustomAttributes)
                };
                XmlMembersMapping requestMapping = importer.ImportMembersMapping(name, element.Namespace, new[] { request }, false);
                XmlMembersMapping responseMapping = importer.ImportMembersMapping(m.Name + "Response", element.Namespace, new[] { response }, false);
                XmlSerializer[] serializers = XmlSerializer.FromMappings(new XmlMapping[] { requestMapping, responseMapping });
                operations["{" + element.Namespace + "}" + name] = new Operation
                {
                    Name = m.Name,
                    Request = serializers[0],
                    Response = serializers[1],
                    Handler = handler
                };
            }
        }

        private static void Handle(HttpListenerContext ctx)
        {
            try
            {
                if (ctx.Request.HttpMethod == "POST")
                {
                    HandleSoap(ctx);
                }
                else
                {
                    HandleGet(ctx);
                }
            }
            catch (Exception e)
            {
                Log("error: {0}", e);
                try
                {
                    ctx.Response.StatusCode = 500;
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                ctx.Response.Close();
            }
        }

        private static void HandleGet(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            Log("GET {0}", path);
            if (path == "/" || path == ServicePath)
            {
                Write(ctx, 200, "text/plain", "Cloud sync service stand-in\n");
            }
            else if (path == ScimMePath)
            {
                string auth = ctx.Request.Headers["Authorization"];
                const string scheme = "ssoToken ";
                User me = auth != null && auth.StartsWith(scheme) ? service.GetMe(auth.Substring(scheme.Length)) : null;
                if (me == null)
                {
                    Write(ctx, 401, "text/plain", "no session for this token\n");
                }
                else
                {
                    Write(ctx, 200, "application/json", JsonConvert.SerializeObject(me));
                }
            }
            else if (path.StartsWith(PackagesPath))
            {
                string file = service.PackageFile(Uri.UnescapeDataString(path.Substring(PackagesPath.Length)));
                if (file == null)
                {
                    Write(ctx, 404, "text/plain", "no such package\n");
                    return;
                }
                byte[] bytes = File.ReadAllBytes(file);
                ctx.Response.StatusCode = 200;
                ctx.Response.ContentType = "application/zip";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else
            {
                Write(ctx, 404, "text/plain", "not found\n");
            }
        }

        private static void Write(HttpListenerContext ctx, int status, string contentType, string body)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType + "; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static void HandleSoap(HttpListenerContext ctx)
        {
            // This service's own address, as the caller reached it, without the query string.
            string self = ctx.Request.Url.GetLeftPart(UriPartial.Path);
            Operation op = null;
            string element = null;
            object[] request = null;
            try
            {
                XmlReader reader = XmlReader.Create(ctx.Request.InputStream, new XmlReaderSettings { IgnoreWhitespace = true });
                reader.MoveToContent();
                reader.ReadStartElement("Envelope", SoapNs);
                reader.MoveToContent();
                if (reader.IsStartElement("Header", SoapNs))
                {
                    reader.Skip();
                    reader.MoveToContent();
                }
                reader.ReadStartElement("Body", SoapNs);
                reader.MoveToContent();
                element = "{" + reader.NamespaceURI + "}" + reader.LocalName;
                if (operations.TryGetValue(element, out op))
                {
                    request = (object[])op.Request.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                WriteFault(ctx, "soap:Client", "Bad SOAP request: " + e.Message, null);
                return;
            }
            if (op == null)
            {
                Log("no operation for {0}", element);
                WriteFault(ctx, "soap:Client", "Cannot find dispatch method for " + element, null);
                return;
            }

            object result;
            try
            {
                result = service.Call(op.Handler, request[0], self);
            }
            catch (FaultException f)
            {
                Log("{0}: {1} ({2})", op.Name, f.Fault.GetType().Name, f.Message);
                WriteFault(ctx, "soap:Client", f.Message, f.Fault);
                return;
            }
            catch (Exception e)
            {
                Log("{0}: {1}", op.Name, e);
                WriteFault(ctx, "soap:Server", e.Message, null);
                return;
            }

            MemoryStream body = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(body, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                op.Response.Serialize(w, new object[] { result });
                w.WriteEndElement();
                w.WriteEndElement();
            }
            Send(ctx, 200, body.ToArray());
        }

        /// <summary>
        /// A SOAP 1.1 fault. A service fault goes into detail as &lt;XxxFault&gt; with its
        /// code, serviceCode and message children, written without whitespace, which is where
        /// ConnectorWS and ConnectorSession read them.
        /// </summary>
        private static void WriteFault(HttpListenerContext ctx, string code, string text, ServiceFault fault)
        {
            MemoryStream body = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(body, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                w.WriteStartElement("soap", "Fault", SoapNs);
                w.WriteElementString("faultcode", code);
                w.WriteElementString("faultstring", text);
                if (fault != null)
                {
                    w.WriteStartElement("detail");
                    XmlSerializer s = new XmlSerializer(fault.GetType(), new XmlRootAttribute(fault.GetType().Name) { Namespace = CommonTypesNs });
                    XmlSerializerNamespaces none = new XmlSerializerNamespaces();
                    none.Add("", CommonTypesNs);
                    s.Serialize(w, fault, none);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            Send(ctx, 500, body.ToArray());
        }

        private static void Send(HttpListenerContext ctx, int status, byte[] bytes)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// An operation's answer as a SOAP fault (SessionExpiredFault, PermissionDeniedFault,
    /// NoSuchOrganizationFault) instead of a response.
    /// </summary>
    sealed class FaultException : Exception
    {
        public readonly ServiceFault Fault;

        public FaultException(ServiceFault fault, ReturnCode code, string message) : base(message)
        {
            fault.code = code;
            fault.message = message;
            Fault = fault;
        }
    }
}
