using ZENROVIK.Views;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ZENROVIK.Helpers
{
    class ProtocolNotificationManager
    {
        /// <summary>
        /// Cleared at the start of each handled link, so it refers only to a window opened during
        /// the current call.
        /// </summary>
        static BrowserWindow browserWindow = null;

        public static void HighlightUCBrowser(string args)
        {
            try
            {
                // In case another instance of the app provided us with a command line arg... 
                if (!string.IsNullOrEmpty(args) && System.Uri.IsWellFormedUriString(args, System.UriKind.Absolute))
                {
                    Logger.Log(LogLevel.Info, "UCE - EXTERNAL URI TO MLC : " + args, " ProtocolNotificationManager ", "HighlightUCBrowser");
                    // Parse the url to get the array of key values
                    string uriData = args.Replace("bizmlc://", string.Empty);
                    int charIndex = uriData.IndexOf('/');
                    if (charIndex >= 0)
                    {
                        string firstChunk = uriData.Substring(0, charIndex);
                        string restChunk = uriData.Substring(charIndex + 1);
                        uriData = firstChunk + restChunk;
                    }

                    Logger.Log(LogLevel.Debug, "UCE - URI AFTER PARSING  : " + uriData, " ProtocolNotificationManager ", "HighlightUCBrowser");

                    // Null when parsing threw; otherwise it always holds at least the
                    // NotificationType key.
                    var data = getParams(uriData);

                    if (data != null && data.Count > 0)
                    {
                        browserWindow = null;
                        // data["type"] and data["status"] below are read with the indexer, so a
                        // link without them throws KeyNotFoundException, which the outer catch
                        // logs.
                        if (data["NotificationType"] == "UCNotification")
                        {
                            Logger.Log(LogLevel.Debug, "UCE : UCNotification ", " ProtocolNotificationManager ", "HighlightUCBrowser");
                            
                            switch(data["type"])
                            {
                                case "IM":

                                    Logger.Log(LogLevel.Info, "UCE : UCNotification TYPE : IM", " ProtocolNotificationManager ", "HighlightUCBrowser");

                                    if (data["status"] == "on")
                                    {
                                        // The colour is expected as six hex digits; the "#FF"
                                        // prefix makes it a fully opaque ARGB value, and a bad
                                        // value makes ConvertFromString throw into the outer
                                        // catch. The on and off cases use different defaults.
                                        string color = data.ContainsKey("notificationColor") && data["notificationColor"] != string.Empty ? data["notificationColor"] : "00CC00";
                                        ((MainWindow)Application.Current.MainWindow).ucDialer.RunStroyBoardForUCBrowser((Color)ColorConverter.ConvertFromString("#FF" + color));
                                    }
                                    else if (data["status"] == "off")
                                    {
                                        string color = data.ContainsKey("notificationColor") && data["notificationColor"] != string.Empty ? data["notificationColor"] : "FFFFFF";
                                        ((MainWindow)Application.Current.MainWindow).ucDialer.StopStroyBoardForUCBrowser((Color)ColorConverter.ConvertFromString("#FF" + color));
                                    }

                                    break;

                                case "OpenBrowser":

                                    Logger.Log(LogLevel.Info, "UCE : UCNotification TYPE : OPENBROWSER", " ProtocolNotificationManager ", "HighlightUCBrowser");

                                    if (data.ContainsKey("url") && data["url"] != string.Empty)
                                    {
                                        // check if url does not start with http and https, then add http://
                                        string url = data["url"];
                                        
                                        if (url.Contains("http:"))
                                        {
                                            url = url.Replace("http:", "http:");
                                        }

                                        if (url.Contains("https:"))
                                        {
                                            url = url.Replace("https:", "https:");
                                        }

                                        string check_http = "http://";
                                        string check_https = "https://";

                                        // parse the url to add http if it does not exist
                                        if (!url.StartsWith(check_http, System.StringComparison.OrdinalIgnoreCase)
                                           && !url.StartsWith(check_https, System.StringComparison.OrdinalIgnoreCase))
                                        {
                                            url = check_http + url;
                                            Logger.Log(LogLevel.Debug, " Uri did not contain HTTP. Hence added HTTP. Modified URL is :: " + url, "UCClientWindow", "HighlightUCBrowser");
                                        }

                                        // The Uri constructor throws if the text is still not a
                                        // valid absolute URI, and the outer catch handles it; Show
                                        // returns at once without waiting for the window.
                                        browserWindow = new BrowserWindow(new System.Uri(url, System.UriKind.Absolute));
                                        browserWindow.ShowInTaskbar = true;
                                        browserWindow.Show();
                                    }

                                    break;

                            }
                        }
                        // ONLY  IN CASE OF AUTO CALL
                        // The number is dialled as the link gives it, so a leading zero or a long
                        // number stays as it is.
                        else if (Utils.IsPhoneNumber(data["NotificationType"]))
                        {
                            Logger.Log(LogLevel.Info, "UCE - MAKE CALL TO : " + data["NotificationType"], " ProtocolNotificationManager ", "HighlightUCBrowser");
                            // AUTO MAKE CALL
                            Utils.MakeCall(data["NotificationType"]);
                        }

                        // When switchToMLC is "true", the main window and any browser opened in
                        // this call are restored. Any other value, such as "false", minimizes the
                        // main window. Without the key, the main window is simply restored.
                        if (data.ContainsKey("switchToMLC"))
                        {
                            //SWITCH TO MLC IS ACTIVE
                            if (data["switchToMLC"] == "true")
                            {
                                ((MainWindow)Application.Current.MainWindow).WindowState = WindowState.Normal;
                                // HIGHLIGHT CLIENT WINDOW
                                if (null != browserWindow)
                                {
                                    browserWindow.WindowState = WindowState.Normal;
                                }
                                // GRAB FOCUS IS ACTIVE
                                if (data.ContainsKey("grabFocus"))
                                {
                                    // "true" only logs, and Topmost keeps its current value; any
                                    // other grabFocus value clears Topmost. Without grabFocus,
                                    // nothing changes here.
                                    if (data["grabFocus"] == "true")
                                    {
                                        Logger.Log(LogLevel.Info, "UCE  SWITCHTOMLC GRABFOCUS ", " ProtocolNotificationManager ", "HighlightUCBrowser");
                                    }
                                    // GRAB FOCUS IS INACTIVE
                                    else
                                    {
                                        ((MainWindow)Application.Current.MainWindow).Topmost = false;
                                        Logger.Log(LogLevel.Info, "UCE  SWITCHTOMLC NO GRABFOCUS", " ProtocolNotificationManager ", "HighlightUCBrowser");
                                    }
                                }
                            }// SWITCH TO MLC IS INACTIVE
                            else
                            {
                                Logger.Log(LogLevel.Info, "UCE  NO SWITCHTOMLC ", " ProtocolNotificationManager ", "HighlightUCBrowser");
                                ((MainWindow)Application.Current.MainWindow).WindowState = WindowState.Minimized;
                                ((MainWindow)Application.Current.MainWindow).Topmost = false;
                            }
                        }
                        else
                        {
                            ((MainWindow)Application.Current.MainWindow).WindowState = WindowState.Normal;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.LogException("HIGHLIGHT UC BROWSER", ex);
            }
        }

        /// <summary>
        /// Splits on the first '?' only: the text before it becomes NotificationType, even when
        /// empty. Each '&amp;' pair is split on its first '=', so a value may itself contain '='.
        /// Pairs without '=' are dropped, and values are kept as written with no percent-decoding.
        /// Example: "123456?switchToMLC=true" gives NotificationType=123456 and switchToMLC=true.
        /// </summary>
        private static Dictionary<string, string> getParams(string query)
        {
            Dictionary<string, string> Params = null;
            try
            {
                var parts = query.Split(new[] { '?' }, 2);

                Params = new Dictionary<string, string>();

                Params.Add("NotificationType", parts[0]);
                Logger.Log(LogLevel.Debug, "NotificationType : " + parts[0], " ProtocolNotificationManager ", "getParams");

                if (parts.Length > 1)
                {
                    string[] pairs = parts[1].Split('&');

                    foreach (var pair in pairs)
                    {
                        string[] values = pair.Split(new[] { '=' }, 2);

                        if (values.Length > 1)
                        {
                            // Add throws on a repeated key, including a query key named
                            // NotificationType; the catch then returns null, and the caller does
                            // nothing.
                            Params.Add(values[0], values[1]);
                            Logger.Log(LogLevel.Debug, "GET PARAMETERS FOR UC : KEY : " + values[0] + " VALUE : " + values[1], " ProtocolNotificationManager ", "getParams");
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Params = null;
                Logger.LogException("GET PARAMS FOR UC", ex);
            }
            return Params;
        }
    }
}
