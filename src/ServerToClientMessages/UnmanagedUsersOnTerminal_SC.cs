using System;
using System.Runtime.InteropServices;

namespace TCP_Messages.ServerToClientMessages
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct UnmanagedUsersOnTerminal_SC
    {
        /// <summary>
        /// used as OBJECT identifier
        /// </summary>
        public int messageType;
        public int enrollNumber;

        /// <summary>
        /// Field order fixes the byte layout, and each ByValArray reserves exactly its SizeConst
        /// elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (25))]
        public byte[] name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (25))]
        public byte[] password;
        public int privilege;
        /// <summary>
        /// Marshals by default as a 4-byte Win32 BOOL, not one byte.
        /// </summary>
        public bool enabled;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public byte[] card;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (10))]
        public UnmanagedFingers[] fingers;

        public int rfidCustomID;
        /// <summary>
        /// True on the record that ends the list.
        /// </summary>
        public bool lastUser;
    }
}
