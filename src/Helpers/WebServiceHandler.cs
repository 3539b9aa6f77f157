using ZENROVIK.Properties;
using ZENROVIK.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Sends one HTTP request per CallWebService call and reports the body, or "Error", through
    /// Response and its ResponseReceived event.
    /// </summary>
    public class WebServiceHandler
    {
        #region Properties

        private string response = string.Empty;
        public event ValueChnageHandler ResponseReceived;
        public delegate void ValueChnageHandler(object sender, ValueChangeEventArgs e);
        public string Response
        {
            get => response;
            set
            {
                if (value != response)
                {
                    OnValueChnaged(new ValueChangeEventArgs(response, value));
                }
            }
        }

        protected void OnValueChnaged(ValueChangeEventArgs e)
        {
            ResponseReceived?.Invoke(this, e);
        }
        #endregion

        #region Web Service Call
        /// <summary>
        /// The result goes to Response rather than being returned. Proxy errors 407 and 403 loop
        /// back and retry with the saved or newly entered proxy credentials, until the user closes
        /// the credentials window without saving; credentials the caller passed are not retried.
        /// An unreachable server raises a persisted counter that deactivates the client at 30.
        /// </summary>
        public async Task CallWebService(string Uri, WebServiceMethods method, string PostData = "", bool isReqBackground = false, Dictionary<string, string> Headers = null, bool NeedCredentials = false, string Username = "", string Password = "")
        {
            // Flag to check the request is inside unReachable loop or not.
            bool unReachableFlag = false;

            // tls12 is enforced across the entire application for security purposes.

            // For .Net Framework 4.5
            var securityProtocol = ServicePointManager.SecurityProtocol;

            // This changes a process-wide setting, so every later request in the application is
            // affected. Example: Tls|Tls12 becomes Tls12; Ssl3|Tls becomes empty and is then set
            // to Tls12.
            if (securityProtocol.HasFlag(SecurityProtocolType.Ssl3) ||
                securityProtocol.HasFlag(SecurityProtocolType.Tls) ||
                securityProtocol.HasFlag(SecurityProtocolType.Tls11))
            {
                // Remove weaker protocol definitions from our available options
                securityProtocol &= ~(SecurityProtocolType.Ssl3 |
                                            SecurityProtocolType.Tls |
                                            SecurityProtocolType.Tls11);
                // the following results in the final state of .Tls12 == .Tls12
                if (securityProtocol == 0)
                {
                    securityProtocol |= SecurityProtocolType.Tls12;
                }
                // Reassign the state of our values back onto the 
                // ServicePointManager.SecurityProtocol
                ServicePointManager.SecurityProtocol = securityProtocol;
            }

            // Handles 407 Unauthorized scenario
            while (true)
            {
                // A fresh request is built on each pass because an HttpWebRequest cannot be sent a
                // second time.
                var webRequest = (HttpWebRequest)WebRequest.Create(Uri);

                try
                {
                    webRequest.Method = Convert.ToString(method);
                    Logger.Log(LogLevel.Debug, "NeedCredentials" + NeedCredentials.ToString(), GetType().Name, nameof(CallWebService));
                    if (NeedCredentials)
                    {
                        // Valid username and password is provided.
                        if (Username != null && Password != null && Username != "" && Password != "")
                        {
                            // Caller-supplied credentials go to the server itself, whereas the
                            // saved ones below go to the proxy.
                            webRequest.Credentials = new NetworkCredential(Username, Password);
                        }
                        // Check whether the credential is saved in application setting
                        else
                        {
                            string username = Settings.Default.ProxyUsername;
                            string password = Settings.Default.ProxyPassword;
                            Logger.Log(LogLevel.Debug, "proxyuser" + username, GetType().Name, nameof(CallWebService));
                            Logger.Log(LogLevel.Debug, "proxypass" + (string.IsNullOrEmpty(password) ? string.Empty : "****"), GetType().Name, nameof(CallWebService));
                            if (username != null && password != null && username != "" && password != "")
                            {
                                webRequest.Proxy.Credentials = new NetworkCredential(username, password);
                            }
                            else
                            {
                                // Open new WPF window, on the UI thread, to get the proxy username and password.
                                // ShowDialog blocks until the window closes; the settings are then
                                // read again. Closed without saving, they are still empty and the
                                // call ends as a failure.
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    ProxyCredentialsWindow pcw = new ProxyCredentialsWindow()
                                    {
                                        ShowInTaskbar = false
                                    };
                                    pcw.ShowDialog();
                                }));
                                if (string.IsNullOrEmpty(Settings.Default.ProxyUsername))
                                {
                                    Response = "Error";
                                    return;
                                }
                                // retrying the username and password.
                                webRequest.Proxy.Credentials = new NetworkCredential(Settings.Default.ProxyUsername, Settings.Default.ProxyPassword);
                            }
                        }
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, "NeedCredentials" + NeedCredentials.ToString(), GetType().Name, nameof(CallWebService));
                        // Without a credential request, the proxy is offered the logged-on Windows
                        // user's credentials.
                        webRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
                        Logger.Log(LogLevel.Debug, "DefaultCredentials" + CredentialCache.DefaultCredentials.ToString(), GetType().Name, nameof(CallWebService));
                    }

                    if (Headers?.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> keyValuePair in Headers)
                        {
                            // Headers.Add throws for restricted headers such as Content-Type or
                            // User-Agent; that lands in the catch and ends as "Error".
                            webRequest.Headers.Add(keyValuePair.Key, keyValuePair.Value);
                        }
                    }
                    webRequest.UserAgent = "MLC_Windows_" + Utils.GetPublishedVersion();
                    // Passing the post data for SPA login.
                    if (method == WebServiceMethods.Post)
                    {
                        webRequest.ContentType = "application/x-www-form-urlencoded";

                        // ASCII turns any non-ASCII character into '?'. ContentLength must equal
                        // the bytes written, or sending fails.
                        byte[] bytes = Encoding.ASCII.GetBytes(PostData);

                        webRequest.ContentLength = bytes.Length;


                        using (var stream = await webRequest.GetRequestStreamAsync())
                        {
                            stream.Write(bytes, 0, bytes.Length);
                            stream.Close();
                        }
                    }

                    // Receiving Response from SPA Server.
                    WebResponse webResponse = await webRequest.GetResponseAsync();
                    HttpWebResponse response = (HttpWebResponse)webResponse;
                    Logger.Log(LogLevel.Debug, "webResponse.StatusCode" + response.StatusCode + "", GetType().Name, nameof(CallWebService));
                    // Only 200 counts as success; other 2xx codes give "Error". Error statuses
                    // never get here, as GetResponseAsync throws a WebException for them.
                    if (response != null && response.StatusCode == HttpStatusCode.OK)
                    {
                        Stream dataStream = response.GetResponseStream();
                        StreamReader sRead = new StreamReader(dataStream);
                        Response = sRead.ReadToEnd();
                        sRead.Close();
                        sRead.Dispose();
                        dataStream.Close();
                        dataStream.Dispose();
                        return;
                    }
                    response.Close();
                    Response = "Error";
                    return;
                }
                catch (Exception exception)
                {
                    // Received HTTP Proxy error 407
                    string message = Convert.ToString(exception);
                    (exception as WebException)?.Response?.Close();
                    // This matches the exception's full text, inner exceptions included, but only
                    // the "(407)" form of the error text, so other digits such as a port do not
                    // match. Credentials the caller passed would go out unchanged on the next
                    // pass, so once refused they end the call below instead of being retried.
                    bool callerCredentials = webRequest.Credentials != null;
                    if (message.Contains("(407)") && !callerCredentials)
                    {
                        // Refused saved or entered credentials are cleared, so the next pass asks
                        // the user again.
                        if (NeedCredentials)
                        {
                            Settings.Default.ProxyUsername = null;
                            Settings.Default.ProxyPassword = null;
                        }
                        NeedCredentials = true;
                        Logger.Log(LogLevel.Debug, "ProxyAuthenticationRequired", GetType().Name, nameof(CallWebService));
                        Logger.Log(LogLevel.Debug, "NeedCredentials" + NeedCredentials.ToString(), GetType().Name, nameof(CallWebService));
                        continue;
                    }
                    // Received HTTP Proxy error 403
                    if (message.Contains("(403)") && !callerCredentials)
                    {
                        // Required to remove the saved credentials as it entered as blank.
                        Settings.Default.ProxyUsername = null;
                        Settings.Default.ProxyPassword = null;
                        // With the saved pair cleared, the next pass opens the credentials dialog.
                        NeedCredentials = true;
                        Logger.Log(LogLevel.Debug, "Forbidden", GetType().Name, nameof(CallWebService));
                        Logger.Log(LogLevel.Debug, "NeedCredentials" + NeedCredentials.ToString(), GetType().Name, nameof(CallWebService));

                        continue;
                    }

                    // Only this case sets the unreachable flag; a failed name lookup or any other
                    // error leaves the counter as it is.
                    if (message.Contains("Unable to connect to the remote server"))
                    {
                        Logger.Log(LogLevel.Debug, "isReqBackground" + isReqBackground.ToString(), GetType().Name, nameof(CallWebService));

                        // Notify the user if "background activation" is not applicable (i.e. isReqBackground=false).
                        if (!isReqBackground)
                        {
                            MessageBox.Show("Remote Server Unreachable!", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        unReachableFlag = true;
                    }

                    else if (message.Contains("remote name could not be resolved"))
                    {
                        Logger.Log(LogLevel.Debug, "isReqBackground" + isReqBackground.ToString(), GetType().Name, nameof(CallWebService));

                        if (!isReqBackground)
                        {
                            MessageBox.Show("The Domain name could not be resolved!", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }

                    else
                    {
                        Logger.Log(LogLevel.Debug, "Exception" + message, GetType().Name, nameof(CallWebService));
                    }

                    Response = "Error";
                    return;

                }
                finally
                {
                    //  Check if unReachablewarning flag is true so as to add the count and store it in application settings.
                    //  Checks if the count is >= 30 and asks the wrapper to deactivate the client.
                    if (unReachableFlag)
                    {
                        // Saved at once so the count survives restarts. A reply that reaches the
                        // licence server is counted, or the count reset on 200, by LicenseManager.
                        Settings.Default.ServerReachableCounter += 1;
                        Settings.Default.Save();
                        Logger.Log(LogLevel.Debug, "ServerReachableCounter" + Settings.Default.ServerReachableCounter + "", GetType().Name, nameof(CallWebService));
                        // The counter keeps growing past 30, so each further unreachable call
                        // sends the deactivate event again.
                        if (Settings.Default.ServerReachableCounter >= 30)
                        {
                            // Notifying the wrapper to deactivate the client.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                            }), DispatcherPriority.ContextIdle);
                        }

                    }

                }
            }

        }
        #endregion

    }
    #region EventArgs
    /// <summary>
    /// Carries the previous and new Response text, both fixed at construction.
    /// </summary>
    public class ValueChangeEventArgs : EventArgs
    {
        #region Properties
        private string _old;
        private string _new;
        public string OldValue => _old;
        public string NewValue => _new;
        #endregion
        public ValueChangeEventArgs(string oldValue, string newValue)
        {
            _old = oldValue;
            _new = newValue;
        }
    }
    #endregion
}
