/*
 * Sends a GET request to the given URL with an Authorization header of the form "ssoToken <token>"
 * and deserializes the JSON response body into a User. Only a 200 OK response is accepted, and the
 * call returns null when the response has no body stream. Exceptions from the request, the status
 * check or the JSON parse pass through to the caller.
 */
using System;
using System.Net;
using System.IO;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Newtonsoft.Json;

public static class HttpRestUtil
{
    public static User GetMe(string scimMeApi, string token)
    {
        User obj = null;
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(scimMeApi);
        request.Method = "GET";
        request.ContentType = "application/json";
        // Set replaces any existing Authorization value. The scheme word and the token are
        // separated by one space.
        request.Headers.Set(HttpRequestHeader.Authorization, "ssoToken " + token);
        using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
        {
            StreamReader responseReader = StreamReader.Null;
            try
            {
                // Error statuses such as 404 already make GetResponse throw a WebException, so
                // this check catches other statuses, such as 204, that are not 200.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception(String.Format("Server error (HTTP {0}: {1}).", response.StatusCode, response.StatusDescription));
                }

                using (Stream responseStream = response.GetResponseStream())
                {
                    if (responseStream != null)
                    {
                        using (responseReader = new StreamReader(responseStream))
                        {
                            string json = responseReader.ReadToEnd();
                            obj = JsonConvert.DeserializeObject<User>(json);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // responseReader starts as StreamReader.Null, so there is always a reader to
                // close, even when reading never began. Closing a reader or response that a using
                // block has already disposed has no further effect.
                if (responseReader != null)
                {
                    responseReader.Close();
                }

                if (response != null)
                {
                    response.Close();
                }
            }
        }

        return obj;
    }
}
