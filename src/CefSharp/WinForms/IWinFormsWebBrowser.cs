/*
 * Extends the shared browser contract with events for WinForms hosts when the page title or
 * address changes.
 */
using System;

namespace CefSharp.WinForms
{
    public interface IWinFormsWebBrowser : IWebBrowser
    {
        event EventHandler<TitleChangedEventArgs> TitleChanged;
        event EventHandler<AddressChangedEventArgs> AddressChanged;
    }
}
