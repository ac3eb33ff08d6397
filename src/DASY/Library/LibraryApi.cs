/*
 * Sends one named method call to the library server as a multipart form POST and turns the JSON
 * reply into a MethodResult. InvokeMethod first makes sure a session id exists, asking the user to
 * log in unless the call is the authenticate method itself. It then writes the sid, method name,
 * parameters and XML files as form parts, reads the reply and parses it. When the reply holds an
 * "error" field, the error is shown. If the code is the authentication error, the stored session
 * id is cleared and the same call is made again, so the login dialog appears before the retry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DASY.UI.Library;
using Newtonsoft.Json.Linq;

namespace DASY.Library
{
    /// <summary>
    /// Shared static session state: SID, Username and Admin are read and written by every caller in
    /// the process.
    /// </summary>
    internal static class LibraryApi
    {
        public static bool Admin { get; set; }

        /// <summary>
        /// Write-only from outside; only InvokeMethod reads it, to decide whether to authenticate
        /// and to send it as the "sid" form field.
        /// </summary>
        public static string SID { private get; set; }

        public static string Username { get; set; }

        public const string AuthenticateMethod = "authenticate";

        public const int AuthenticationErrorCode = 3;

        private static readonly string APIUrl =
            string.Format("https://{0}:{1}/dasy/api.php", Settings.LibraryServer, Settings.LibraryServerPort);
        
        /// <summary>
        /// Seconds; InvokeMethod multiplies by 1000 because HttpWebRequest.Timeout is in
        /// milliseconds, so 120 becomes 120000.
        /// </summary>
        private const int Timeout = 120 /*s*/;

        public static MethodResult InvokeMethod(string method, Dictionary<string, string> parameters = null,
            Dictionary<string, string> files = null, bool debug = false)
        {
            MethodResult result = new MethodResult();
            // The authenticate call is exempt so the login itself can run without a session id.
            if (string.IsNullOrEmpty(SID) && !method.Equals(AuthenticateMethod))
            {
                Helper.Log("Authentication requested.");

                if (!Authenticate())
                {
                    Helper.Log("Authentication was failed or canceled, API request is canceled.");
                    result.Error = true;
                    return result;
                }
            }

            // The current tick count in hex makes the boundary differ between calls; it must not
            // occur inside any part's text.
            string boundary = string.Format("---------------------------{0}---------------------------",
                DateTime.Now.Ticks.ToString("x"));
            string response;
            var content = new StringBuilder();

            // Left out when no session exists, which is the normal case for the authenticate call.
            if (!string.IsNullOrEmpty(SID))
                content.Append(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"sid\"\r\n\r\n{1}\r\n",
                    boundary, SID));
            content.Append(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"method\"\r\n\r\n{1}\r\n",
                    boundary, method));

            if (parameters != null && parameters.Count > 0)
                foreach (KeyValuePair<string, string> parameter in parameters)
                    content.Append(string.Format(
                        "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, parameter.Key,
                        parameter.Value));
            if (debug)
            {
                content.Append(string.Format(
                    "--{0}\r\nContent-Disposition: form-data; name=\"XDEBUG_SESSION_START\"\r\n\r\nPHPSTORM\r\n",
                    boundary));
            }

            // Every file goes under the same field name "itemsfile"; the dictionary key is sent as
            // the filename and the value as the XML body.
            if (files != null && files.Count > 0)
                foreach (KeyValuePair<string, string> file in files)
                    content.Append(
                        string.Format(
                            "--{0}\r\nContent-Disposition: form-data; name=\"itemsfile\"; filename=\"{1}\"\r\nContent-Type: text/xml\r\n\r\n{2}\r\n",
                            boundary, file.Key, file.Value));

            // A closing boundary with trailing dashes ends the multipart body.
            content.Append(string.Format("--{0}--\r\n", boundary));

            string postData = content.ToString();

            try
            {
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
                string version = fileVersionInfo.FileVersion;

                byte[] byteArray = Encoding.UTF8.GetBytes(postData);

                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(APIUrl);
                // Debug calls wait 600 s instead of 120 s, giving 600000 ms.
                request.Timeout = (debug?600:Timeout)*1000;
                request.Method = "POST";
                request.UserAgent = "DASY " + version;
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                // Length is in UTF-8 bytes, not characters, since the body is sent as those bytes.
                request.ContentLength = byteArray.Length;

                using (Stream dataStream = request.GetRequestStream())
                    dataStream.Write(byteArray, 0, byteArray.Length);

                using (HttpWebResponse webResponse = (HttpWebResponse) request.GetResponse())
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    if (responseStream == null)
                        throw new NullReferenceException("Response stream is null.");

                    using (StreamReader reader = new StreamReader(responseStream))
                        response = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                string message = string.Format("Cannot invoke API method: {0}. ({1})", method, e.Message);
                Helper.Error("Error", message);
                result.Error = true;
                return result;
            }

            if (string.IsNullOrEmpty(response))
            {
                Helper.Error("Error", "No response from server, try again.");
                result.Error = true;
                return result;
            }

            try
            {
                result.Response = JObject.Parse(response);

                // A reply without an "error" field counts as success and is returned as parsed.
                JToken errorToken = result.Response["error"];
                if (errorToken != null)
                {
                    result.Error = true;
                    // If the field cannot be converted to int, the cast throws and the catch below
                    // reports it as a parse failure.
                    result.ErrorCode = (int) errorToken;

                    // Clearing the session id makes the retry below go through the login dialog
                    // again.
                    if (result.ErrorCode == AuthenticationErrorCode)
                        SID = null;

                    string message = (string) result.Response["message"];
                    var errorMessage = new StringBuilder(string.Format("Error: {0}", result.ErrorCode));
                    if (message != null)
                    {
                        errorMessage.Append(Environment.NewLine);
                        errorMessage.Append(Environment.NewLine);
                        errorMessage.Append(message);
                    }

                    string error = errorMessage.ToString();

                    Helper.Error("Error", error);
                    switch (result.ErrorCode)
                    {
                        case AuthenticationErrorCode:
                            if (method.Equals(AuthenticateMethod))
                                break;

                            // The retry replaces this result; if the login is canceled, the retry
                            // returns an error result without contacting the server.
                            result = InvokeMethod(method, parameters, files, debug);
                            break;
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                // Includes the raw reply text so the user can see what the server sent.
                string message = string.Format("Cannot parse JSON string:\n\n{0}\n\n{1}", response, e.Message);
                Helper.Error("Error", message);
                result.Error = true;
                return result;
            }

            return result;
        }


        public static MethodResult InvokeMethodWithWaitDialog(string method, Dictionary<string, string> parameters = null,
            Dictionary<string, string> files = null, bool debug = false)
        {
            // Runs the same call through ProcessExecutor with a "Communicating with server"
            // message instead of calling it directly.
            var processExecutor = new ProcessExecutor<MethodResult>(() => InvokeMethod(method, parameters, files, debug),
                null, null, null, "Communicating with server ...");
            return processExecutor.Execute();
        }

        /// <summary>
        /// Returns true only when the login form is closed with OK.
        /// </summary>
        private static bool Authenticate()
         {
            using (var authenticationForm = new AuthenticationForm())
                return authenticationForm.ShowDialog() == DialogResult.OK;
        }
    }
}
