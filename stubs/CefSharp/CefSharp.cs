// Stand-in for the CefSharp browser library (the types CefSharp/WinForms/IWinFormsWebBrowser.cs names); not CefSharp.
using System;

namespace CefSharp
{
    public interface IWebBrowser
    {
    }

    public class TitleChangedEventArgs : EventArgs
    {
    }

    public class AddressChangedEventArgs : EventArgs
    {
    }
}
