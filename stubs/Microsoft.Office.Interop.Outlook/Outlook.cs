// Stand-in for the Outlook host program's interop assembly (Microsoft.Office.Interop.Outlook); not Outlook.
// It holds no contacts: the contacts folder is always empty.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderContacts = 10
    }

    public class Application
    {
        public Application()
        {
            Session = new NameSpace();
        }

        public NameSpace Session { get; }
    }

    public class NameSpace
    {
        /// <summary>
        /// The folder type is ignored and a new, empty folder is built on every call, whereas
        /// Outlook returns the session's own default folder of that type.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return new MAPIFolder();
        }
    }

    public class MAPIFolder
    {
        public MAPIFolder()
        {
            Items = new Items();
        }

        public Items Items { get; }
    }

    public class Items : IEnumerable
    {
        public int Count
        {
            get { return 0; }
        }

        public IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }

    public class ContactItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
    }
}
