/*
 * Builds a mail from a subject, a body, a recipient list and attachment paths, and passes it to
 * Simple MAPI so the user's mail program opens it for editing. ShowDialog starts a background
 * thread that runs ShowMail. ShowMail converts the recipients into an unmanaged MapiRecipDesc
 * array through RecipientCollection.InteropRecipientCollection, and the file paths into an
 * unmanaged MapiFileDesc array through AllocAttachments. It then calls MAPISendMail and frees both
 * arrays. Fill Recipients and Files before calling ShowDialog, because the thread reads them when
 * it runs. Failures are logged rather than reported to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// A mail handed to the user's mail program through Simple MAPI (MAPI32.DLL), which opens it
    /// in its compose window with the recipients and attachments filled in.
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>
        /// Values are passed unchanged as MapiRecipDesc.RecipientClass; 1 is the Simple MAPI To
        /// class.
        /// </summary>
        public enum RecipientType : int
        {
            To = 1
        }

        private string _subject;
        private string _body;
        /// <summary>
        /// Exposed read-only through Recipients; callers add recipients to this collection in
        /// place.
        /// </summary>
        private RecipientCollection _recipientCollection = new RecipientCollection();
        private List<string> _files = new List<string>();

        public MapiMailMessage(string subject, string body)
        {
            _subject = subject;
            _body = body;
        }

        public RecipientCollection Recipients
        {
            get { return _recipientCollection; }
        }

        /// <summary>
        /// Full paths of the files to attach.
        /// </summary>
        public List<string> Files
        {
            get { return _files; }
        }

        /// <summary>
        /// Opens the mail program's compose window. MAPISendMail runs on a background STA thread
        /// and returns only when that window is closed, so the caller is not held meanwhile.
        /// </summary>
        public void ShowDialog()
        {
            // The thread is not joined, so ShowDialog returns at once. As a background thread it
            // does not keep the process alive if the application exits while the compose window is
            // open.
            Thread mailThread = new Thread(ShowMail);
            mailThread.IsBackground = true;
            mailThread.SetApartmentState(ApartmentState.STA);
            mailThread.Start();
        }

        private void ShowMail()
        {
            try
            {
                MAPIHelperInterop.MapiMessage message = new MAPIHelperInterop.MapiMessage();
                // The using block frees the unmanaged recipient array after MAPISendMail returns
                // or throws, so Handle stays valid for the whole call.
                using (RecipientCollection.InteropRecipientCollection interopRecipients = _recipientCollection.GetInteropRepresentation())
                {
                    message.Subject = _subject;
                    message.NoteText = _body;
                    message.Recipients = interopRecipients.Handle;
                    // This count matches the array length because both come from the same
                    // collection, read just before.
                    message.RecipientCount = _recipientCollection.Count;
                    // Sets FileCount to the number of paths and returns IntPtr.Zero when there are
                    // none, which MAPI takes as no attachments.
                    message.Files = AllocAttachments(out message.FileCount);
                    try
                    {
                        // No session or parent window is given. MAPI_LOGON_UI allows a logon
                        // prompt, and MAPI_DIALOG shows the compose window instead of sending
                        // directly.
                        int error = MAPIHelperInterop.MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPIHelperInterop.MAPI_LOGON_UI | MAPIHelperInterop.MAPI_DIALOG, 0);
                        // MAPI_USER_ABORT is returned when the user closes the window without
                        // sending, so it is not logged.
                        if (error != MAPIHelperInterop.SUCCESS_SUCCESS && error != MAPIHelperInterop.MAPI_USER_ABORT)
                        {
                            Logger.Log(LogLevel.Warning, "MAPISendMail failed with code " + error, GetType().Name, "ShowMail");
                        }
                    }
                    finally
                    {
                        // Runs even if MAPISendMail throws, for example when MAPI32.DLL cannot be
                        // loaded, so the attachment strings and their block are still freed.
                        DeallocAttachments(message.Files, message.FileCount);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catching here keeps an exception from escaping the worker thread, where it would
                // end the process; the caller is not told of the failure.
                Logger.LogException("SEND MAIL THROUGH MAPI", ex);
            }
        }

        /// <summary>
        /// Lays the descriptors out back to back in one unmanaged block. For example, two files
        /// with a descriptor size of S bytes allocate 2*S bytes, the first at the handle and the
        /// second at handle+S. The block must later go through DeallocAttachments with the same
        /// count.
        /// </summary>
        private IntPtr AllocAttachments(out int fileCount)
        {
            fileCount = _files.Count;
            if (fileCount == 0)
            {
                return IntPtr.Zero;
            }

            Type fileDescType = typeof(MAPIHelperInterop.MapiFileDesc);
            int fileDescSize = Marshal.SizeOf(fileDescType);
            IntPtr handle = Marshal.AllocHGlobal(fileCount * fileDescSize);
            IntPtr ptr = handle;
            foreach (string path in _files)
            {
                MAPIHelperInterop.MapiFileDesc fileDesc = new MAPIHelperInterop.MapiFileDesc();
                // -1 leaves placement of the attachment within the body to the mail program.
                fileDesc.Position = -1;
                fileDesc.PathName = path;
                // PathName is the file that is read; FileName is the name shown, taken from the
                // last segment of the path.
                fileDesc.FileName = System.IO.Path.GetFileName(path);
                // Passes false because the memory is freshly allocated and holds no earlier
                // strings to free; the call copies the strings into unmanaged ANSI buffers.
                Marshal.StructureToPtr(fileDesc, ptr, false);
                ptr += fileDescSize;
            }
            return handle;
        }

        private static void DeallocAttachments(IntPtr handle, int fileCount)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }

            Type fileDescType = typeof(MAPIHelperInterop.MapiFileDesc);
            int fileDescSize = Marshal.SizeOf(fileDescType);
            IntPtr ptr = handle;
            for (int i = 0; i < fileCount; i++)
            {
                // Frees the ANSI string copies made by StructureToPtr before the block itself is
                // freed; fileCount must equal the count used when allocating.
                Marshal.DestroyStructure(ptr, fileDescType);
                ptr += fileDescSize;
            }
            Marshal.FreeHGlobal(handle);
        }

        /// <summary>
        /// Simple MAPI declarations (MAPI.h). ULONG fields stay 32-bit in a 64-bit process;
        /// pointers are IntPtr or strings.
        /// </summary>
        internal class MAPIHelperInterop
        {
            public const int SUCCESS_SUCCESS = 0;
            public const int MAPI_USER_ABORT = 1;
            public const int MAPI_LOGON_UI = 0x00000001;
            public const int MAPI_DIALOG = 0x00000008;

            /// <summary>
            /// MapiMessage is a class, so the marshaller passes it as a pointer to the structure,
            /// which is what the native function takes.
            /// </summary>
            [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
            public static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

            /// <summary>
            /// Field order follows the native structure; reordering a field or changing its size
            /// shifts every later offset.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class MapiMessage
            {
                public int Reserved = 0;
                public string Subject;
                public string NoteText;
                public string MessageType = null;
                public string DateReceived = null;
                public string ConversationID = null;
                public int Flags = 0;
                public IntPtr Originator = IntPtr.Zero;
                public int RecipientCount;
                public IntPtr Recipients = IntPtr.Zero;
                public int FileCount;
                public IntPtr Files = IntPtr.Zero;
            }

            /// <summary>
            /// Same layout rule as MapiMessage: field order and sizes must match the native
            /// descriptor.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class MapiFileDesc
            {
                public int Reserved = 0;
                public int Flags = 0;
                public int Position;
                public string PathName;
                public string FileName;
                public IntPtr FileType = IntPtr.Zero;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class MapiRecipDesc
            {
                public int Reserved = 0;
                public int RecipientClass;
                public string Name;
                public string Address;
                public int EntryIdSize = 0;
                public IntPtr EntryId = IntPtr.Zero;
            }
        }
    }

    /// <summary>
    /// One recipient; the type defaults to To when a constructor does not set it.
    /// </summary>
    public class Recipient
    {
        public string Address;
        public string DisplayName;
        public MapiMailMessage.RecipientType RecipientType = MapiMailMessage.RecipientType.To;

        public Recipient(string address)
        {
            Address = address;
        }

        public Recipient(string address, string displayName)
        {
            Address = address;
            DisplayName = displayName;
        }

        public Recipient(string address, MapiMailMessage.RecipientType recipientType)
        {
            Address = address;
            RecipientType = recipientType;
        }

        public Recipient(string address, string displayName, MapiMailMessage.RecipientType recipientType)
        {
            Address = address;
            DisplayName = displayName;
            RecipientType = recipientType;
        }

        #region Interop Methods

        internal MapiMailMessage.MAPIHelperInterop.MapiRecipDesc GetInteropRepresentation()
        {
            MapiMailMessage.MAPIHelperInterop.MapiRecipDesc interopRecip = new MapiMailMessage.MAPIHelperInterop.MapiRecipDesc();
            if (DisplayName == null)
                interopRecip.Name = Address;
            else
            {
                interopRecip.Name = DisplayName;
                interopRecip.Address = Address;
            }
            interopRecip.RecipientClass = (int)RecipientType;
            return interopRecip;
        }

        #endregion Interop Methods
    }

    /// <summary>
    /// Stores Recipient objects in the untyped list of CollectionBase. Items are added through the
    /// typed Add overloads, and GetInteropRepresentation casts every item back to Recipient.
    /// </summary>
    public class RecipientCollection : CollectionBase
    {
        #region Methods

        public void Add(Recipient value)
        {
            List.Add(value);
        }

        public void Add(string address)
        {
            Add(new Recipient(address));
        }

        public void Add(string address, string displayName)
        {
            Add(new Recipient(address, displayName));
        }

        public void Add(string address, MapiMailMessage.RecipientType recipientType)
        {
            Add(new Recipient(address, recipientType));
        }

        public void Add(string address, string displayName, MapiMailMessage.RecipientType recipientType)
        {
            Add(new Recipient(address, displayName, recipientType));
        }

        #endregion Methods

        #region Properties

        public Recipient this[int index]
        {
            get { return (Recipient)List[index]; }
        }

        #endregion Properties

        #region Interop Methods

        internal InteropRecipientCollection GetInteropRepresentation()
        {
            return new InteropRecipientCollection(this);
        }

        /// <summary>
        /// Owns the unmanaged MapiRecipDesc array until Dispose. Because it is a struct, copies
        /// share the same handle, so only one copy should be disposed. Disposing the same instance
        /// again does nothing, because its handle has been cleared.
        /// </summary>
        internal struct InteropRecipientCollection : IDisposable
        {
            private IntPtr _handle;
            private int _count;

            /// <summary>
            /// With no recipients the handle stays zero and nothing is allocated. Otherwise it
            /// allocates Count times the descriptor size, so three recipients use 3*S bytes, and
            /// writes each recipient's descriptor in collection order.
            /// </summary>
            public InteropRecipientCollection(RecipientCollection outer)
            {
                _count = outer.Count;
                if (_count == 0)
                {
                    _handle = IntPtr.Zero;
                    return;
                }

                Type interopRecipType = typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc);
                int interopRecipSize = Marshal.SizeOf(interopRecipType);

                _handle = Marshal.AllocHGlobal(_count * interopRecipSize);
                IntPtr ptrInt = _handle;

                foreach (object recip in outer)
                {
                    Marshal.StructureToPtr(((Recipient)recip).GetInteropRepresentation(), ptrInt, false);
                    ptrInt += interopRecipSize;
                }
            }

            public IntPtr Handle
            {
                get { return _handle; }
            }

            public void Dispose()
            {
                if (_handle != IntPtr.Zero)
                {
                    //Destroy all of the MapiRecipDescs
                    Type interopRecipType = typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc);
                    int interopRecipSize = Marshal.SizeOf(interopRecipType);
                    IntPtr ptrInt = _handle;
                    for (int i = 0; i < _count; i++)
                    {
                        // Frees the Name and Address strings that each descriptor holds in
                        // unmanaged memory.
                        Marshal.DestroyStructure(ptrInt, interopRecipType);
                        ptrInt += interopRecipSize;
                    }
                    //Free the memory
                    Marshal.FreeHGlobal(_handle);
                    _handle = IntPtr.Zero;
                    _count = 0;
                }
            }
        }

        #endregion Interop Methods
    }
}
