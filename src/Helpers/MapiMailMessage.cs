using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace ZENROVIK.Helpers
{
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

        internal struct InteropRecipientCollection : IDisposable
        {
            private IntPtr _handle;
            private int _count;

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
                int ptrInt = (int)_handle;

                foreach (object recip in outer)
                {
                    Marshal.StructureToPtr(((Recipient)recip).GetInteropRepresentation(), (IntPtr)ptrInt, false);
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
                    int ptrInt = (int)_handle;
                    for (int i = 0; i < _count; i++)
                    {
                        Marshal.DestroyStructure((IntPtr)ptrInt, interopRecipType);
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
