using System.Linq;
using Xunit;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;

namespace ZENROVIK.Tests
{
    /// <summary>
    /// Contacts (J15) as ContactWindow saves them, ContactUC lists and deletes them, and the call
    /// log, pop-ups and tones look up a name for a number.
    /// </summary>
    public class ContactTests
    {
        private const string DefaultImage = "pack://application:,,,/Images/ic_contact_pic.png";

        // ContactWindow.btnSave_Click: every box trimmed (empty when blank), no id for a new
        // contact, the default picture when none was chosen.
        private static Contact FromWindow(int id, string first, string last, string mobile, string work = "")
        {
            var c = new Contact { FirstName = first, LastName = last, Home = string.Empty, Other = string.Empty, Mobile = mobile, Work = work, Path = DefaultImage };
            if (id > 0)
            {
                c.ContactId = id;
            }
            return c;
        }

        [Fact]
        public void ContactIsAddedListedEditedAndDeleted()
        {
            TestDatabase.Reset();

            Assert.True(ContactViewModel.AddContact(FromWindow(0, "Ann", "Lee", "2001")));
            Assert.True(ContactViewModel.AddContact(FromWindow(0, "Bob", "Ray", "2002")));
            // ContactUC.setList: all contacts ordered by first name.
            var list = ContactViewModel.GetAllContacts().OrderBy(c => c.FirstName).ToList();
            Assert.Equal(new[] { "Ann", "Bob" }, list.Select(c => c.FirstName));
            Assert.Equal("2001", list[0].Mobile);
            int id = list[0].ContactId.Value;

            Assert.True(ContactViewModel.UpdateContact(FromWindow(id, "Anna", "Lee", "2001", "3001")));
            var edited = ContactViewModel.GetAllContacts().Single(c => c.ContactId == id);
            Assert.Equal("Anna", edited.FirstName);
            Assert.Equal("3001", edited.Work);
            Assert.Equal(2, ContactViewModel.GetAllContacts().Count);

            Assert.True(ContactViewModel.DeleteContact(id));
            Assert.Equal(new[] { "Bob" }, ContactViewModel.GetAllContacts().Select(c => c.FirstName));
        }

        [Fact]
        public void EditOrDeleteOfAMissingContactFails()
        {
            TestDatabase.Reset();
            ContactViewModel.AddContact(FromWindow(0, "Ann", "Lee", "2001"));
            int missing = ContactViewModel.GetAllContacts().Single().ContactId.Value + 1;

            Assert.False(ContactViewModel.UpdateContact(FromWindow(missing, "X", "Y", "9")));
            Assert.False(ContactViewModel.DeleteContact(missing));
            Assert.Equal("Ann", ContactViewModel.GetAllContacts().Single().FirstName);
        }

        [Fact]
        public void NameForANumberComesFromAnyOfItsFourNumbers()
        {
            TestDatabase.Reset();
            ContactViewModel.AddContact(FromWindow(0, "Zoe", "Park", "2001"));
            ContactViewModel.AddContact(FromWindow(0, "Amy", "Stone", "5000", "2001"));
            ContactViewModel.AddContact(FromWindow(0, string.Empty, "Lee", "2002"));
            ContactViewModel.AddContact(new Contact { FirstName = "Kim", LastName = string.Empty, Home = "2003", Other = string.Empty, Mobile = string.Empty, Work = string.Empty, Path = "/pics/kim.png" });

            // Several matches: the first by first name, whichever column holds the number.
            Assert.Equal("Amy", ContactViewModel.GetNameFromNumber("2001"));
            // No first name: the last name.
            Assert.Equal("Lee", ContactViewModel.GetNameFromNumber("2002"));
            Assert.Equal("Kim", ContactViewModel.GetNameFromNumber("2003"));
            // Unknown number: empty, and CallLogUC then shows the name stored on the log.
            Assert.Equal(string.Empty, ContactViewModel.GetNameFromNumber("2004"));
            // Numbers match whole, not in part.
            Assert.Equal(string.Empty, ContactViewModel.GetNameFromNumber("200"));

            // CallLogUC: picture of the same contact, and the "add" button hidden for a known number.
            Assert.Equal("/pics/kim.png", ContactViewModel.GetImageFromNumber("2003"));
            Assert.True(ContactViewModel.ContactExists("5000"));
            Assert.False(ContactViewModel.ContactExists("2004"));
        }

        [Fact]
        public void DeletingOutlookContactsKeepsOwnContacts()
        {
            TestDatabase.Reset();
            ContactViewModel.AddContact(FromWindow(0, "Ann", "Lee", "2001"));
            // A contact as AddContactsFromOutlookToLocalDB stores it.
            ContactViewModel.AddContact(new Contact { FirstName = "Out", LastName = "Look", Home = string.Empty, Work = string.Empty, Mobile = "4001", Other = string.Empty, AddedFromThirdParty = 1, ThirdPartyName = "OUTLOOK", Path = DefaultImage });

            // ContactUC.btnRefresh_Click, before the import.
            Assert.True(ContactViewModel.DeleteAllThirdyParthContacts("OUTLOOK"));

            Assert.Equal(new[] { "Ann" }, ContactViewModel.GetAllContacts().Select(c => c.FirstName));
        }
    }
}
