/*
 * Performs blocking HTTP GET requests through the system proxy, streaming the response body into a
 * caller-supplied stream or, for Get, into memory decoded as UTF-8. Results come back as an
 * HttpResponse rather than as exceptions: Success is true only when the status is OK and the whole
 * body was copied.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using log4net;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
    class HttpResponse
    {
        internal bool Success { get; set; }
        internal Exception Exception { get; set; }
        internal HttpStatusCode StatusCode { get; set; }
        internal string body { get; set; }

    }

    class HttpUtil
    {
        private static ILog _log_ = LogManager.GetLogger(typeof(HttpUtil));

        private const int BUFFER_SIZE = 8 * 1024; //8KB

        public static HttpResponse Download(string uri, Stream saveTo)
        {
            _log_.Info("start download file from uri: " + uri);
            return DoGet(uri, saveTo);
        }

        public static HttpResponse Get(string uri)
        {
            _log_.Info("start get call for uri: " + uri);
            // Only an initial capacity; the stream grows with the body.
            Stream body = new MemoryStream(BUFFER_SIZE);
            HttpResponse outResponse = DoGet(uri, body);
            // Body stays null on any failure, including a non-OK status.
            if (outResponse.Success)
            {
                outResponse.body = Encoding.UTF8.GetString(((MemoryStream)body).ToArray());
            }
            return outResponse;
        }

        private static HttpResponse DoGet(string uri, Stream saveTo)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

            request.Proxy = NetworkUtil.GetSystemProxy();

            HttpStatusCode status;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    status = response.StatusCode;
                    var outResponse = new HttpResponse() { StatusCode = status, Success = false };

                    // GetResponse throws for error statuses, which the catch turns into a failed
                    // response; other codes such as 204 return here with nothing written.
                    if (status != HttpStatusCode.OK)
                    {
                        return outResponse;
                    }

                    using (
                        BufferedStream reader = new BufferedStream(response.GetResponseStream())
                        )
                    {
                        byte[] buffer = new byte[BUFFER_SIZE];
                        int bytesRead = 0;
                        // Copies 8 KB chunks until Read returns 0 at end of stream; a failure
                        // midway leaves partial data already written to saveTo.
                        while ((bytesRead = reader.Read(buffer, 0, BUFFER_SIZE)) > 0)
                        {
                            saveTo.Write(buffer, 0, bytesRead);
                        }
                    }

                    outResponse.Success = true;
                    return outResponse;
                }
            }
            catch (Exception ex)
            {
                _log_.Error("get call for uri " + uri + "failed", ex);
                return new HttpResponse() { Success = false, Exception = ex };
            }
        }
    }
}
