/*
 * Describes one user record sent from server to client, laid out sequentially so marshalling
 * yields a flat buffer with fields in declaration order and each array at its fixed length.
 */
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

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.NAME_MOVIMENTS_SIZE)]
        public byte[] name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.PASSWORD_USER_SIZE)]
        public byte[] password;
        public int privilege;
        /// <summary>
        /// Marshals by default as a four-byte value, not one byte.
        /// </summary>
        public bool enabled;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.CARD_USER_SIZE)]
        public byte[] card;
        /// <summary>
        /// Fingers are stored inline, so this block's size depends on the UnmanagedFingers layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.FINGERS_USER_SIZE)]
        public UnmanagedFingers[] fingers;

        public int rfidCustomID;
        public bool lastUser;
    }
}
