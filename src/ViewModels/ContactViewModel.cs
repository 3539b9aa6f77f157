/*
 * Manages the contact table through ZENROVIKCatalog: it adds, updates, deletes and lists contacts,
 * and looks them up by a phone number held in any of the Mobile, Other, Home or Work fields. Each
 * static method opens its own context on GlobalVariables.Connection and commits its own changes,
 * so no call depends on an earlier one. Contacts imported from Outlook are tagged with
 * AddedFromThirdParty 1 and ThirdPartyName "OUTLOOK", the same pair DeleteAllThirdyParthContacts
 * matches when it removes them. The name and image lookups return the first match in name order.
 * Errors are logged through Logger and become false, null or a default result.
 */
using System;
using System.Collections.Generic;
using System.Linq;



using ZENROVIK.Models;
using ZENROVIK.Helpers;


namespace ZENROVIK.ViewModels
{
    public class ContactViewModel
    {
        string default_image = "pack://application:,,,/Images/ic_contact_pic.png";

        public static bool AddContact(Contact contact)
        {
            bool isAdded = false;
            try
            {

                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // Insert and commit happen in one call, so a failed insert leaves nothing pending.
                context.tblContact.InsertOnSubmit(contact);
                context.SubmitChanges();
                isAdded = true;
            }
            catch (Exception ex)
            {
                isAdded = false;
                Logger.LogException("CONTACT ADD", ex);
            }
            return isAdded;
        }

        public static bool UpdateContact(Contact contact)
        {
            bool isUpdated = false;
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // Single throws when no contact has this id, and the catch then returns false
                // without any change.
                var query = context.tblContact.Where(a => a.ContactId == contact.ContactId).Single();
                // Only these seven fields are copied, so ContactId, AddedFromThirdParty and
                // ThirdPartyName keep their stored values.
                query.FirstName = contact.FirstName;
                query.LastName = contact.LastName;
                query.Home = contact.Home;
                query.Other = contact.Other;
                query.Work = contact.Work;
                query.Mobile = contact.Mobile;
                query.Path = contact.Path;
                context.SubmitChanges();
                isUpdated = true;
            }
            catch (Exception ex)
            {
                isUpdated = false;
                Logger.LogException("CONTACT UPDATE", ex);
            }
            return isUpdated;
        }

        public static bool DeleteContact(int Id)
        {
            bool isDeleted = false;
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // A missing id makes Single throw, so nothing is deleted and false is returned.
                var query = context.tblContact.Where(a => a.ContactId == Id).Single();
                context.tblContact.DeleteOnSubmit(query);
                context.SubmitChanges();
                isDeleted = true;
            }
            catch (Exception ex)
            {
                isDeleted = false;
                Logger.LogException("CONTACT DELETE", ex);
            }
            return isDeleted;
        }

        public static List<Contact> GetAllContacts()
        {
            List<Contact> contacts = new List<Contact>();
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                contacts = (from c in context.tblContact select c).ToList();
            }
            catch (Exception ex)
            {
                // A null result, not an empty list, signals a failure.
                contacts = null;
                Logger.LogException("CONTACT LIST", ex);
            }
            return contacts;
        }

        public static string GetNameFromNumber(string Number)
        {
            // The result has three forms: a name, string.Empty when nothing matched, and null
            // after an exception.
            string Name = string.Empty;

            if (Number.Length == 0)
            {
                Logger.Log(LogLevel.Info, "GetNameFromNumber...Returning as Number is Empty", "GetNameFromNumber", "GetNameFromNumber");
                return Name;
            }

            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // The first pass takes the non-empty FirstName values of every contact holding the
                // number in any of the four fields, sorted ascending. For example, matches "Zoe"
                // and "Adam" give "Adam".
                var query = (from c in context.tblContact
                             where c.Mobile == Number || c.Other == Number || c.Home == Number || c.Work == Number
                             orderby c.FirstName
                             where c.FirstName != string.Empty
                             select c.FirstName).ToList();
                // LastName is tried the same way only when no match has a first name, so a contact
                // known only by last name still yields a name.
                if (query == null || query.Count() < 1)
                {
                    query = (from c in context.tblContact
                             where c.Mobile == Number || c.Other == Number || c.Home == Number || c.Work == Number
                             orderby c.LastName
                             where c.LastName != string.Empty
                             select c.LastName).ToList();
                }
                if (query != null && query.Count() > 0)
                {
                    Name = query[0];
                }
            }
            catch (Exception ex)
            {
                Name = null;
                Logger.LogException("GET NAME FROM NUMBER", ex);
            }
            return Name;
        }

        public static string GetImageFromNumber(string Number)
        {
            string Image = null;
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // Ranks matches by FirstName like GetNameFromNumber but returns Path. Matching
                // contacts with an empty FirstName are filtered out and never supply an image, and
                // null means no match or an error.
                var query = (from c in context.tblContact
                             where c.Mobile == Number || c.Other == Number || c.Home == Number || c.Work == Number
                             orderby c.FirstName
                             where c.FirstName != string.Empty
                             select c.Path).ToList();
                
                if (query != null && query.Count() > 0)
                {
                    Image = query[0];
                }
            }
            catch (Exception ex)
            {
                Image = null;
                Logger.LogException("GET Image FROM NUMBER", ex);
            }
            return Image;
        }

        public static bool ContactExists(string Number)
        {
            bool Exists = false;

            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // A match in any one of the four number fields is enough.
                var query = (from c in context.tblContact
                             where c.Mobile == Number || c.Other == Number || c.Home == Number || c.Work == Number
                             select c).ToList();
                if (query != null && query.Count() > 0)
                {
                    Exists = true;
                }
            }
            catch (Exception ex)
            {
                Exists = false;
                Logger.LogException("CHECK CONTACT EXISTANCE", ex);
            }
            return Exists;
        }

        public static bool DeleteAllThirdyParthContacts(string AppName)
        {
            bool isDeleted = false;
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // The query is handed unexecuted to DeleteAllOnSubmit, which enumerates the
                // matching rows and marks each one for deletion. When nothing matches, nothing is
                // committed and the method still returns true.
                IQueryable<Contact> thirdPartyContacts = (from c in context.tblContact
                                                          where c.AddedFromThirdParty == 1 && c.ThirdPartyName == AppName
                                                          select c);
                context.tblContact.DeleteAllOnSubmit(thirdPartyContacts);
                context.SubmitChanges();
                isDeleted = true;
            }
            catch (Exception ex)
            {
                isDeleted = false;
                Logger.LogException("DELETE THIRD PARTY CONTACTS", ex);
            }
            return isDeleted;
        }

        public static bool AddContactsFromOutlookToLocalDB()
        {
            bool isAdded = false;

            try
            {
                // A null or empty item collection skips the loop and still returns true.
                Microsoft.Office.Interop.Outlook.Items outlookContacts = OutlookManager.FetchOutlookContacts();
                if (outlookContacts != null && outlookContacts.Count > 0)
                {
                    foreach (var item in outlookContacts)
                    {
                        // Items that are not a ContactItem are skipped.
                        if (item is Microsoft.Office.Interop.Outlook.ContactItem)
                        {
                            Microsoft.Office.Interop.Outlook.ContactItem c
                              = (Microsoft.Office.Interop.Outlook.ContactItem)item;
                            Contact contact = new Contact();
                            // Null Outlook fields are stored as empty strings, so the number
                            // lookups and empty-name filters see "" rather than null.
                            contact.FirstName = c.FirstName == null ? string.Empty : c.FirstName;
                            contact.LastName = c.LastName == null ? string.Empty : c.LastName;
                            contact.Home = c.HomeTelephoneNumber == null ? string.Empty : c.HomeTelephoneNumber;
                            contact.Work = c.BusinessTelephoneNumber == null ? string.Empty : c.BusinessTelephoneNumber;
                            contact.Mobile = c.MobileTelephoneNumber == null ? string.Empty : c.MobileTelephoneNumber;
                            contact.Other = c.OtherTelephoneNumber == null ? string.Empty : c.OtherTelephoneNumber;
                            // This tag is what DeleteAllThirdyParthContacts("OUTLOOK") matches
                            // when it later removes the imported contacts.
                            contact.AddedFromThirdParty = 1;
                            contact.ThirdPartyName = "OUTLOOK";
                            // Same picture path as the default_image field.
                            contact.Path = "pack://application:,,,/Images/ic_contact_pic.png";

                            // AddContact inserts and commits each contact separately. A failed one
                            // is logged there and the loop goes on, so isAdded reports only that
                            // the loop ran, not that every contact was stored.
                            if (ViewModels.ContactViewModel.AddContact(contact))
                            {
                                Logger.Log(LogLevel.Info, "Outlook Contact Added. First Name:" + contact.FirstName + " Last Name: " + contact.LastName, "Outlook Manager", "AddContactsFromOutlookToLocalDB");
                            }
                        }
                    }
                }
                isAdded = true;
            }
            catch (Exception ex)
            {
                isAdded = false;
                Logger.LogException("ADD CONTACTS FROM OUTLOOK", ex);
            }
            return isAdded;
        }
    }
}
