/*
 * Checks for Outlook through its COM ProgID and reads the items of the Outlook session's default
 * Contacts folder; both methods catch every exception and report failure as false or null.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace ZENROVIK.Helpers
{
    public class OutlookManager
    {
        public static bool IsOutlookInstalled()
        {
            try
            {
                // GetTypeFromProgID returns null when the ProgID is not registered.
                if (Type.GetTypeFromProgID("Outlook.Application") == null)
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        public static Items FetchOutlookContacts()
        {
            try
            {
                Microsoft.Office.Interop.Outlook.Application outlookApplication = new Microsoft.Office.Interop.Outlook.Application();
                // The returned Items stays bound to this Outlook COM object.
                return outlookApplication.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
